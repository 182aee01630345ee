/*
 * Handles bonus money events. Any event that carries a purchase hash is kept only if the hash is
 * present, so such an event with a missing hash is withheld.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using CasualPoker.Model.Events;
using CasualPoker.Purchases;

namespace CasualPoker.View.Bonus.Purchase
{
    public class MoneyBonusController : BonusController<BonusEvent>
    {
        public MoneyBonusController(ICommandDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        public override EEventType eventType => EEventType.BonusMoney;
        protected override EServerCommand dtoType => EServerCommand.BonusReceiveMoney;

        public override BonusEvent TryGetEvent()
        {
            var evt = base.TryGetEvent();

            // An event that does not carry a purchase hash, or a null event from the base, passes
            // through unchanged.
            var hasHash = evt as IHasPurchaseHash;

            if (hasHash != null && string.IsNullOrEmpty(hasHash.purchaseHash))
            {
                return null;
            }

            return evt;
        }
    }
}
