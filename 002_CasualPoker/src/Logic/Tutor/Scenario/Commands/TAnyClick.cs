/*
 * A click command that finishes on the first click it gets, whatever object was clicked.
 */
namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	using TinyJSON;
	using UnityEngine;

	public class TAnyClick : TBaseClick
	{
		public TAnyClick(TutorContext context, ProxyObject data) : base(context, data)
		{
		}

		protected override void HandleClick(GameObject go)
		{
			FinishClickCommand();
		}
	}
}
