/*
 * Starts one batch of battle animations on two views at once, the fly controller and the card
 * keeper, both fed the same animation data array. The command finishes only when the fly
 * controller calls back.
 */
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.ManaAnim;

namespace CasualPoker.View.Command.UiCommands {
	public class BattleAnimationsUiCommand : BaseUiCommand {
		readonly BattleFlyController _flyController;
		readonly CardKeeper          _keeper;
		readonly BaseAnimData[]      _animData;

		public BattleAnimationsUiCommand(BattleFlyController bfc, CardKeeper ck, BaseAnimData[] ad) {
			_flyController = bfc;
			_keeper        = ck;
			_animData      = ad;
		}

		/// <summary>
		/// OnFinish goes to the fly controller as its completion callback, so the keeper's
		/// animations do not decide when this command ends.
		/// </summary>
		protected override void InternalExecute() {
			_flyController.RunAnimations(_animData, OnFinish);
			_keeper.RunAnimations(_animData);
		}

		protected override void Clear() {}

	}
}
