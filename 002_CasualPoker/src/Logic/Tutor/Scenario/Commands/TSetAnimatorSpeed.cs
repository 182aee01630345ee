/*
 * Animator command that sets Animator.speed from the "speed" field; the base class decides which
 * animator receives the change.
 */
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands
{
	public class TSetAnimatorSpeed : CasualPoker.Logic.Tutor.Scenario.Commands.TAnimatorCommand
	{
		private float _speed;
		public TSetAnimatorSpeed(CasualPoker.Logic.Tutor.TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void UpdateAnimator(Animator an)
		{
			an.speed = _speed;
		}

		protected override void Parse(TinyJSON.ProxyObject data)
		{
			base.Parse(data);
			_speed = (float) data["speed"];
		}
	}
}
