/*
 * Base info for reward windows. Two such infos count as equal when EqualHelper finds their event
 * data equal, whatever other fields subclasses add.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus
{
	public abstract class BonusWindowInfo <TEvent> : BaseEventWindowInfo<TEvent> where TEvent : BonusEvent
    {
        protected BonusWindowInfo (IGameDataController gameData, TEvent e) : base (gameData, e) { }

        protected override bool IsEqual(BaseWindowInfo info)
        {
            var other = info as BonusWindowInfo<TEvent>;
            return EqualHelper.AreEqualObj(eventData, other.eventData);
        }
    }
}
