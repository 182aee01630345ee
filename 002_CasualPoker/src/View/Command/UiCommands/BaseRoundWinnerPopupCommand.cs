/*
 * Base for commands that show the round winner popup. It puts a blackout over the action buttons,
 * lets the subclass start the animation, and finishes when the popup reports show complete, after
 * hiding all buttons. Termination stops the popup animation, and Clear unsubscribes after either
 * path.
 */
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Battle.Buttons;
using CasualPoker.View.SceneViews.Battle.Showdown;

namespace CasualPoker.View.Command.UiCommands
{
	public abstract class BaseRoundWinnerPopupCommand : BaseUiCommand
	{
		protected readonly RoundWinnerPopUp _popup;

		private readonly UserActionButtons _actionButtons;
		
		public BaseRoundWinnerPopupCommand(BattleSceneLogic sceneLogic) : base()
		{
			_popup = sceneLogic.roundWinnerPopup;
			_actionButtons = sceneLogic.userActionButtons;
		}
		
		protected override void InternalExecute()
		{
			_actionButtons.ShowBlackout();
			
			_popup.OnShowComplete += OnShowComplete;
			ShowAnimation();
		}
		
		protected abstract void ShowAnimation();
		
		protected override void TerminationHandler()
		{
			base.TerminationHandler();
			_popup.TerminationAnimation();
		}
		
		protected override void Clear()
		{
			_popup.OnShowComplete -= OnShowComplete;
		}
		
		private void OnShowComplete()
		{
			_actionButtons.HideAll();
			OnFinish();
		}
	}
}
