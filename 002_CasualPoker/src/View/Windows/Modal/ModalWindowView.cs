/*
 * Renders a ModalData as a title, a message and one pooled ModalButton per button. Every button
 * and the close button report through OnButtonClick, which ModalWindow uses to close the window.
 */
using System;
using System.Collections.Generic;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.Windows.Modal
{
    public class ModalWindowView : MonoBehaviour
    {
        [SerializeField] protected ModalButton _buttonPrefab;
        [SerializeField] protected UIGrid _buttonsGrid;
        [SerializeField] protected UILabel _messageLabel;
        [SerializeField] protected UILabel _titleLabel;
        [SerializeField] protected GameObject _closeButton;
        
        private List<ModalButton> _buttons;
        private ModalData _data;

//----------------------------------------------------------------------------------------------------------------

        public event Action OnButtonClick;
        
        public void HideCloseButton()
        {
            _closeButton.SetActive(false);
        }
        
        public void ShowData(ModalData data)
        {
            _data = data;
            SetButtons();
            _titleLabel.cachedGameObject.SetActive(_data.hasTitle);
            if (_data.hasTitle)
            {
                _titleLabel.text = _data.title;
            }
            _messageLabel.text = _data.message;
        }

        public void ClearAll()
        {
            // Buttons keep their GameObjects and only drop their data and handlers.
            _data = null;
            if (_buttons != null)
            {
                foreach (ModalButton button in _buttons)
                {
                    button.Clear();
                }
            }
        }

        //Используется в префабе, поэтому неиспользованые методы не удалять
        public void OnCloseClick()
        {
            // The close button goes through the same handler as the dialog buttons but runs no
            // button callback.
            ButtonClickHandler();
        }
        
        private void SetButtons()
        {
            if (_buttons == null)
                _buttons = new List<ModalButton>();
            
            // The pool only grows. Data with 3 buttons and a pool of 1 gives difNum 2, while a
            // later dialog with 1 button leaves all 3 pooled buttons in place.
            int difNum = _data.buttons.Count - _buttons.Count;
            if (difNum > 0)
            {
                _buttonsGrid.AddChildren(_buttonPrefab, _buttons, difNum);
            }

            for (int i = 0; i < _buttons.Count; ++i)
            {
                ModalData.ButtonData value = _data.buttons.GetValueSave(i);
                // A slot that gets no ButtonData is deactivated; otherwise it is shown and wired
                // to ButtonClickHandler.
                _buttons[i].gameObject.SetActive(value != null);
                if (value != null)
                {
                    _buttons[i].SetData(value, ButtonClickHandler);
                }
            }
            
            // Runs after visibility is settled so the grid lays out the final set of buttons.
            _buttonsGrid.Reposition();
        }
        
        private void ButtonClickHandler()
        {
            OnButtonClick.Fire();
        }
    }
}
