/*
 * Tints a set of sprites with a rarity's colour, hiding them when there is no rarity or the colour
 * is transparent, and can fade them together.
 */
using CasualPoker.Model.Ability;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public class RaritySprites : MonoBehaviour
    {
        [SerializeField] protected UISprite[] _sprites;
        [SerializeField] protected RarityColors _colors;

        public void Set(ERarity? rarity)
        {
            foreach (var s in _sprites)
            {
                var color = rarity == null ? new Color(0, 0, 0, 0) : _colors.Get(rarity.Value);
                // A null rarity gives a fully transparent colour, so every sprite is deactivated.
                s.gameObject.SetActive(color.a > 0);
                s.color = color;
            }
        }
        
        public void SetAlpha(float value)
        {
            foreach (var s in _sprites)
            {
                s.alpha = value;
            }
        }
    }
}
