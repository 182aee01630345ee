/*
 * Shows a need-money prompt for a price and its buy-place tag.
 */
using CasualPoker.Model;

namespace CasualPoker.Logic.Controllers.Money
{
    public interface IMoneyView
    {
        void ShowNeedMoney(MoneyData md, string buyPlace);
    }
}
