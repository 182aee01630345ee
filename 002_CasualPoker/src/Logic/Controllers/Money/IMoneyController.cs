/*
 * Player currency: holds ComplexMoneyData and the purchase service, and checks or attempts
 * payments of a MoneyData price tagged with a buy-place string. It accepts server values and
 * raises OnMoneyUpdated.
 */
using System;
using CasualPoker.Model;
using CasualPoker.Purchases;

namespace CasualPoker.Logic.Controllers.Money
{
    public interface IMoneyController
    {
        IPurchaseService purchases { get; }
        ComplexMoneyData money { get; }

        event Action OnMoneyUpdated;

        bool TryBuy(MoneyData price, string buyPlace);
        bool CheckIfEnough(MoneyData price, string buyPlace);
        bool TryBuyWithoutPrediction(MoneyData price, string buyPlace);
        void UpdateValuesFromServer(ComplexMoneyData moneyData);
    }
}
