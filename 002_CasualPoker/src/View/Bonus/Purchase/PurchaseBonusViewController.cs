/*
 * Builds purchase bonus window info, either ahead of any event or around an event that has
 * arrived.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus.Purchase
{
    public class PurchaseBonusViewController : BonusViewController<BonusEvent>
    {
        public PurchaseBonusViewController(BonusController<BonusEvent> controller, IGameDataController gameData)
            : base(controller, gameData)
        {
        }

        public void RunPrediction()
        {
            // The info starts with a null event, so the window opens in a waiting state and fills
            // in once the event is set.
            RunPrediction(new PurchaseBonusInfo(_gameData, null));
        }

        protected override BaseEventWindowInfo<BonusEvent> CreateInfoFromEvent(BonusEvent e)
        {
            return new PurchaseBonusInfo(_gameData, e);
        }
    }
}
