/*
 * Queue command that closes the capsule reward window: it hides every resource view in the bonus
 * grid, fires the close trigger on the window animator and finishes at once, without waiting for
 * the animation.
 */
using NorleTia.WinSystem;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.Command;
using CasualPoker.View.SceneViews.Common;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd.CapsuleOpenCommands
{
	public class CloseCapsuleWindowCommand : BaseCommand
    {
		private const string CLOSE_WINDOW_TRIGGER = "Outter";

		readonly Animator _windowAnimator;
        readonly UIGrid _grid;

        public CloseCapsuleWindowCommand(Animator windowAnimator, UIGrid bonusesGrid)
        {
            _grid = bonusesGrid;
            _windowAnimator = windowAnimator;
        }

        protected override void InternalExecute()
        {
            HideGridChildren();
            _windowAnimator.SetTrigger(CLOSE_WINDOW_TRIGGER);
            OnFinish();
        }

        private void HideGridChildren()
        {
            foreach (Transform t in _grid.GetChildList())
            {
				// Each grid child is expected to carry a CapsuleResourceView, since the result is
				// used without a check.
				var resView = t.GetComponent<CapsuleResourceView>();
                resView.Hide();
            }
        }
    }
}
