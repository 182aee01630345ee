/*
 * A menu hint with separate backgrounds for pointing up and pointing down. flipY shows the down
 * back instead of the up one, and flipX mirrors both horizontally.
 */
using UnityEngine;

namespace CasualPoker.View.Common
{
    /// <summary>
    /// Different back sprites version
    /// </summary>
    public class MenuHintWithFlip : MenuHint
    {
        [SerializeField] protected UISprite _upHintBack;
        [SerializeField] protected UISprite _downHintBack;

        public void SetFlip(bool flipX, bool flipY)
        {
            _upHintBack.cachedGameObject.SetActive(!flipY);
            _downHintBack.cachedGameObject.SetActive(flipY);

            _upHintBack.flip = flipX ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
            _downHintBack.flip = flipX ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
        }
    }
}
