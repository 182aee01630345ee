/*
 * Sets the rival ability show time in the battle scene from "animationTime", then finishes. The
 * value stays in place after the step ends.
 */
using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TSetAbilityApplicationTime : TCommand
	{
		private float _animationTime;

		public TSetAbilityApplicationTime(TutorContext c, TinyJSON.ProxyObject data) : base(c, data) {}

		protected override void Parse(TinyJSON.ProxyObject data)
		{
			base.Parse(data);
			_animationTime = CommonParseUtils.GetValueSave<float>(data, "animationTime");
		}

		protected override void StartInternal()
		{
			TCommandsUtils.GetBattleSceneLogic().abilitiesAnimationContext.animSettings.rivalAbilityShowTime = _animationTime;
			Finish();
		}

		protected override void ClearAll() {}
	}
}
