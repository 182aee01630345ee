/*
 * On its first Update, sets the listed animator triggers and runs the listed items on the assigned
 * AnimFXRoot, then disables itself so this happens once per enable.
 */
using UnityEngine;

namespace CasualPoker.View.AnimFX
{
    public class AnimFXTrigger : MonoBehaviour
    {
        [SerializeField]
        protected string _alias;

        [SerializeField]
        protected AnimFXRoot _root;

		[SerializeField, Tooltip("Extra animator triggers to set")]
		protected string[] _items;

		[SerializeField, Tooltip("Extra animator triggers to set")]
		protected string[] _triggers;

        private void Update()
        {
            if (_root)
            {
                foreach (var t in _triggers)
                    _root.animator.SetTrigger(t);
                foreach (var i in _items)
                    _root.RunItem(i);
            }
            // Disabled even when no root is assigned; re-enabling the component repeats the firing
            // on the next Update.
            enabled = false;
        }
    }
}
