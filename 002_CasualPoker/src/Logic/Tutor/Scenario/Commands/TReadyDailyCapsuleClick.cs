/*
 * Click step whose hint target is the ready slot of the tagged capsule time-slot controller.
 */
using CasualPoker.View.Capsules;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TReadyDailyCapsuleClick : TCustomClick
	{
		public TReadyDailyCapsuleClick(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override Transform GetClickTransform()
		{
			CapsuleTimeSlotController cts = GameObjectUtils.GetObjectWithTag<CapsuleTimeSlotController>("CapsuleTimeSlotController");
			CapsuleTimeSlot readySlot = cts.GetReadySlot();
			return readySlot.transform;
		}
	}
}
