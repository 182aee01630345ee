/*
 * Click step whose hint target is the card of the last ability in the current hero's hand.
 */
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands
{
	public class TLastAbilityInHandClick : CasualPoker.Logic.Tutor.Scenario.Commands.TCustomClick
	{
		public TLastAbilityInHandClick(CasualPoker.Logic.Tutor.TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override Transform GetClickTransform()
		{
			return CasualPoker.Logic.Tutor.Scenario.Commands.TCommandsUtils.GetLastAbilityInHand(_context.mainController);
		}
	}
}
