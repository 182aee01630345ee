/*
 * Shows one emoji bubble: ShowEmoji first asks the hero loader, if one is set, to play a hero
 * animation named like the emoji, then sets the sprite and fires the Show animator trigger.
 */
using CasualPoker.Model.Battle.Proxy;
using CasualPoker.View.SceneViews.Battle.Heroes;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Emoji
{
    public class EmojiView : MonoBehaviour
    {
        [SerializeField]
        protected UISprite _emojiSprite;

        [SerializeField]
        protected Animator _animator;

        private HeroLoader _heroLoader;


        public static string GetSpriteName(EmojiProxyCommand.E_EmojiType emojiType)
        {
            // A sprite name is the enum value's name with a prefix, e.g. a value named X maps to
            // emoji_X, so sprites must follow that naming.
            return "emoji_" + emojiType;
        }



        public void SetHeroLoader(HeroLoader hl)
        {
            _heroLoader = hl;
        }


        public void ShowEmoji(EmojiProxyCommand.E_EmojiType emojiType)
        {
            // Undefined is skipped, so no sprite lookup or animation runs for it.
            if (emojiType == EmojiProxyCommand.E_EmojiType.Undefined)
            {
                return;
            }

            TryToShowHeroAnimation(emojiType);

            _emojiSprite.SetSprite(GetSpriteName(emojiType));
            _animator.SetTrigger("Show");
        }



        private bool TryToShowHeroAnimation(EmojiProxyCommand.E_EmojiType emojiType)
        {
            bool isSuccess = false;

            if (_heroLoader != null)
            {
                string animName = emojiType.ToString();

                // The hero lookup ignores case; the bubble is shown whether or not a matching hero
                // animation exists.
                isSuccess = _heroLoader.TryRunAnimation(animName);
            }

            return isSuccess;
        }
    }
}
