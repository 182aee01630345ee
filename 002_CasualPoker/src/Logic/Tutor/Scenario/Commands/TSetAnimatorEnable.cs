/*
 * Animator command that sets Animator.enabled from the "value" field; the base class decides which
 * animator receives the change.
 */
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TSetAnimatorEnable : TAnimatorCommand
	{
		private bool _enableValue;
		public TSetAnimatorEnable(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void UpdateAnimator(Animator an)
		{
			an.enabled = _enableValue;
		}

		protected override void Parse(TinyJSON.ProxyObject data)
		{
			base.Parse(data);
			_enableValue = (bool) data["value"];
		}
	}
}
