/*
 * Binds the shared bonus queue to ability-card rewards. It claims events of type BonusCards, and
 * the base TryGetEvent confirms each handed-out event id with BonusReceiveCards, skipping ids it
 * has already confirmed.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Events;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus.Abilities
{
    public class AbilityOpenBonusController : BonusController<BonusEvent>
    {
        private EEventType _eventType;
        private EServerCommand _dtoType;

        public AbilityOpenBonusController(ICommandDispatcher dispatcher) : base(dispatcher)
        {
        }

        public override EEventType eventType
        {
            get { return EEventType.BonusCards; }
        }

        protected override EServerCommand dtoType
        {
            get { return EServerCommand.BonusReceiveCards; }
        }
    }
}
