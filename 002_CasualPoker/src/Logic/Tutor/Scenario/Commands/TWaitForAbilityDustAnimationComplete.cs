/*
 * Tutor wait step that finishes on the first ability dust animation end event, whichever card view
 * sent it. The handler sits on a static event, so ClearAll must remove it or the event keeps this
 * command referenced.
 */
using CasualPoker.Logic.Tutor;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.SceneViews.Base;
using TinyJSON;
using UnityEngine;

namespace Logic.Tutor.Scenario.Commands {

public class TWaitForAbilityDustAnimationComplete : CasualPoker.Logic.Tutor.Scenario.TCommand {

	public TWaitForAbilityDustAnimationComplete (TutorContext c, ProxyObject data) : base (c, data) {
	}

	protected override void StartInternal () {
		UIGameEvents.OnAbilityDustAnimationEnd += OnAbilityDustAnimationEnd;
	}

	protected override void ClearAll () {
		UIGameEvents.OnAbilityDustAnimationEnd -= OnAbilityDustAnimationEnd;
	}

	void OnAbilityDustAnimationEnd (RewardAbilityCardView obj) {
		Finish();
	}
}

}
