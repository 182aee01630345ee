/*
 * Click step targeting the button of a hero that is not selected. The button's edit collider is
 * disabled while the step is shown.
 */
using CasualPoker.View.Pvp;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TSelectHeroClick : TCustomClick
	{
		private PvpHeroButton _button;

		public TSelectHeroClick(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void ClearAll()
		{
			base.ClearAll();
			// Skips the re-enable if GetClickTransform never ran.
			if (_button != null)
			{
				_button.editButtonclickCollider.enabled = true;
			}
		}

		protected override Transform GetClickTransform()
		{
			_button = TCommandsUtils.GetNotSelectedHeroButton(_context.mainController);
			_button.editButtonclickCollider.enabled = false;
			return _button.transform;
		}
	}
}
