/*
 * Window info for a bonus event, bound to the PurchaseBonus window type.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Bonus.Purchase
{
    public class PurchaseBonusInfo : BonusWindowInfo<BonusEvent>
    {
        public PurchaseBonusInfo(IGameDataController gameData, BonusEvent be)
            : base(gameData, be)
        {
        }

        public override EWindowType pokerWindowType => EWindowType.PurchaseBonus;
    }
}
