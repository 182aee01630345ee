/*
 * Click step whose hint target is the storage card for the new ability chosen by TCommandsUtils.
 */
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TClickAbility : TCustomClick
	{
		public TClickAbility(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override Transform GetClickTransform()
		{
			return TCommandsUtils.GetOpenCardTransform(_context.mainController);
		}
	}
}
