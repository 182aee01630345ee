/*
 * One button of a modal dialog. SetData stores the button description and a click handler, writes
 * the label and picks a background sprite by button type. On click, the handler passed by the view
 * runs first, then the button's own callback.
 */
using System;
using Utils.Ngui;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Windows.Modal
{
    public class ModalButton : MonoBehaviour
    {
        private const String CONFIRM_SPRITE = "button_green_big";
        private const String DISCARD_SPRITE = "button_red_big";
        private const String INFO_SPRITE = "button_purple_big";
        
        [SerializeField] protected UILabel _text;
        [SerializeField] protected UISprite _butBack;
        
        private ModalData.ButtonData _data;
        private Action _onClick;
        
    //----------------------------------------------------------------------------------------------------------------
        
        public void SetData(ModalData.ButtonData data, Action onClick)
        {
            _data = data;
            _onClick = onClick;
            _text.text = data.buttonText;
            string spriteName = GetSpriteName(_data.butType);
            _butBack.SetSprite(spriteName);
        }
        
        public void Clear()
        {
            _data = null;
            _onClick = null;
        }
    
        /// <summary>
        /// Order matters here: the view's handler, which ModalWindow uses to close the window, runs
        /// before the data callback.
        /// </summary>
        [UsedImplicitly]
        public void OnButtonClick()
        {
            _onClick.Fire();
            _data.callback.Fire();
        }
        
        private static String GetSpriteName(ModalData.ButtonData.EButType butType)
        {
            switch (butType)
            {
                case ModalData.ButtonData.EButType.Confirm: return CONFIRM_SPRITE;
                case ModalData.ButtonData.EButType.Discard: return DISCARD_SPRITE;
                case ModalData.ButtonData.EButType.Info: return INFO_SPRITE;
                // An EButType value outside the three cases throws, so a new button type needs a
                // sprite here.
                default : throw new ArgumentOutOfRangeException("butType", butType, null);
            }
        }
    }
}
