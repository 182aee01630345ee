/*
 * Describes the content of a modal dialog: a message, an optional title and an ordered list of
 * buttons. Each ButtonData pairs a callback with a label and a style type that ModalButton maps to
 * a sprite. The static helpers build the common OK, Yes and No buttons with localized labels; OK
 * and Yes use Confirm and No uses Discard.
 */
using System;
using System.Collections.Generic;

namespace CasualPoker.View.Windows.Modal
{
    public class ModalData
    {
        public class ButtonData
        {
            public enum EButType
            {
                Confirm = 0,
                Discard = 1,
                Info = 2,
            }

            public readonly Action callback;
            public readonly string buttonText;
            public readonly EButType butType;

            /// <summary>
            /// butType defaults to Confirm, so a button built with only a callback and text gets
            /// the confirm style.
            /// </summary>
            public ButtonData(Action aCallback, string aButtonText, EButType butType = EButType.Confirm)
            {
                callback = aCallback;
                buttonText = aButtonText;
                this.butType = butType;
            }
        }

    //----------------------------------------------------------------------------------------------------------------

        public readonly string message;
        public readonly string title;
        private List<ButtonData> _buttons;

        public ModalData(string aMessage, string aTitle = null)
        {
            message = aMessage;
            title = aTitle;
            _buttons = new List<ButtonData>();
        }

        public ModalData(string aMessage, string aTitle, IList<ButtonData> buttons) : this(aMessage, aTitle)
        {
            // The list is created by the chained constructor first; AddRange throws if buttons is
            // null.
            _buttons.AddRange(buttons);
        }

        public static ButtonData CreateOkBut()
        {
            return new ButtonData(null, Locale.GetText("ET_OK"), ButtonData.EButType.Confirm);
        }

        public static ButtonData CreateYesBut(Action callback)
        {
            return new ButtonData(callback, Locale.GetText("ET_YES"), ButtonData.EButType.Confirm);
        }

        public static ButtonData CreateNoBut(Action callback)
        {
            return new ButtonData(callback, Locale.GetText("ET_NO"), ButtonData.EButType.Discard);
        }

        public bool hasTitle
        {
            // A null or empty title counts as no title, and ModalWindowView then hides the title
            // label.
            get { return !string.IsNullOrEmpty(title); }
        }

        public IList<ButtonData> buttons
        {
            // Returns the live list, so changes made through it affect this ModalData.
            get { return _buttons; }
        }

        public void AddButton(ButtonData butData)
        {
            _buttons.Add(butData);
        }

        public void AddYesButton(Action callback)
        {
            AddButton(CreateYesBut(callback));
        }

        public void AddNoButton(Action callback)
        {
            AddButton(CreateNoBut(callback));
        }
    }
}
