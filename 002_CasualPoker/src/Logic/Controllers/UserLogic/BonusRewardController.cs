/*
 * Handles bonus-reward events with the base bonus logic and the BonusReceiveReward command, then
 * calls TryGetEvent repeatedly until it returns null.
 */
using CasualPoker.Model.Events;
using CasualPoker.View.Bonus;
using CasualPoker.Model;

namespace CasualPoker.Logic.Controllers.UserLogic
{
	public class BonusRewardController : BonusController<BonusEvent>
	{
		public BonusRewardController(ICommandDispatcher dispatcher) : base(dispatcher)
		{
		}

		public override EEventType eventType
		{
			get { return EEventType.BonusReward; }
		}

		protected override CommandType.EServerCommand dtoType
		{
			get { return CommandType.EServerCommand.BonusReceiveReward; }
		}

		protected override void HandleNewEvents()
		{
			base.HandleNewEvents();
			// What each TryGetEvent call does with an event is up to the base class; this loop
			// only repeats it until no event is left.
			while(true)
			{
				var nextEvent = TryGetEvent();
				if(nextEvent == null)
				{
					break;
				}
			}
		}
	}
}
