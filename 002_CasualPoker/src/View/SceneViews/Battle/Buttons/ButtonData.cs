/*
 * Holds an immutable label and callback for one action button, compared by value on both fields.
 * The shared NULL instance, with both fields null, stands for no button.
 */
#region Using Statements
using System;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    /// <summary>
    /// Класс данных для конфигурации кнопки действия
    /// </summary>
    public class ButtonData : IEquatable<ButtonData>
    {
        public static readonly ButtonData NULL = new ButtonData(null, null);

        public readonly string actionLabel;
        public readonly Action callback;


        public ButtonData(string al, Action cb)
        {
            actionLabel = al;
            callback = cb;
        }


        /// <summary>
        /// Compares by value, so any plain ButtonData built with two nulls also counts as NULL.
        /// Subclasses that override Equals decide for themselves.
        /// </summary>
        public bool isNull { get { return Equals(NULL); } }


        public override bool Equals(object obj)
        {
            var other = obj as ButtonData;
            if (other != null)
            {
                return Equals(other);
            }

            return false;
        }


        /// <summary>
        /// The two hashes are combined by XOR; with both fields null the hash is 0.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;
            if (actionLabel != null)
            {
                result = actionLabel.GetHashCode();
            }
            if (callback != null)
            {
                result ^= callback.GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// other must not be null, since its fields are read directly. Delegates compare by target
        /// and method.
        /// </summary>
        public virtual bool Equals(ButtonData other)
        {
            return actionLabel == other.actionLabel && callback == other.callback;
        }
    }
}
