/*
 * One emoji choice in the selection list: Init stores the emoji and the callback and sets the
 * sprite using EmojiView's naming rule, and a click passes this button back to the callback.
 */
using CasualPoker.Model.Battle.Proxy;
using System;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Emoji
{
    public class EmojiSelectButton : MonoBehaviour
    {
        [SerializeField]
        protected UISprite _emojiSprite;



        private Action<EmojiSelectButton> _onClick;

        public EmojiProxyCommand.E_EmojiType emoji
        {
            get;
            private set;
        }



        public void Init(Action<EmojiSelectButton> onClick, EmojiProxyCommand.E_EmojiType emoji)
        {
            _onClick = onClick;
            this.emoji = emoji;

            _emojiSprite.SetSprite(EmojiView.GetSpriteName(emoji));
        }


        /// <summary>
        /// Has no caller in this code; NGUI delivers click messages to methods with this name.
        /// </summary>
        private void OnClick()
        {
            _onClick(this);
        }
    }
}
