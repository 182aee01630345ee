/*
 * Click step for a named bottom-panel button. If that button is already selected, the step
 * finishes without showing anything; otherwise the button becomes the hint target.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.View.GameScroll;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TBottomButtonClick : TCustomClick
	{
		private string _buttonName;

		public TBottomButtonClick(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void Parse(TinyJSON.ProxyObject data)
		{
			base.Parse(data);

			_buttonName = (string) data["buttonName"];
		}

		protected override void StartInternal()
		{
			BottomPanelButtonController bottomButtons = TCommandsUtils.GetBottomButtons();
			// This skips showing a hint for a button that is already active.
			if (bottomButtons.selectedButton == _buttonName)
			{
				Finish();
				return;
			}

			base.StartInternal();
		} 

		protected override Transform GetClickTransform()
		{
			BottomPanelButtonController bottomButtons = TCommandsUtils.GetBottomButtons();
			return bottomButtons.GetButton(_buttonName).transform;
		}
	}
}
