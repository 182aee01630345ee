/*
 * Keeps a local copy of the player's money and applies purchases at once, before the server
 * confirms them. Each predicted purchase subtracts the price from the local value and queues a
 * snapshot of the expected result. Server updates are then matched in order against that queue: a
 * match is dropped as already shown, and a mismatch clears the queue and adopts the server value.
 * When the player lacks money, the view is told how much more is needed.
 */
using CasualPoker.Dto.Request;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Model;
using System;
using System.Collections.Generic;
using CasualPoker.Model.Battle;
using CasualPoker.Purchases;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Money
{
    public class MoneyPredictionController : IMoneyController
    {
        public event Action OnMoneyUpdated;

        /// <summary>
        /// Exposes the same object that purchases and server updates change in place, so readers
        /// see every change without holding a new reference.
        /// </summary>
        public ComplexMoneyData money { get { return _value; } }

        readonly IMoneyView _view;
        readonly ComplexMoneyData _value;
        
        readonly IPurchaseServiceHolder _purchasesHolder;

        /// <summary>
        /// Oldest prediction first: each server update is compared with the value that followed the
        /// earliest unconfirmed purchase.
        /// </summary>
        Queue<ComplexMoneyData> _predictedServerValues;
        
        public MoneyPredictionController(IErrorHandler eh, IMoneyView moneyView, IPurchaseServiceHolder purchasesHolder = null)
        {
            _value = new ComplexMoneyData();
            _view = moneyView;
            // With no holder given, a MockPurchaseService takes its place, so the purchases
            // property always has a holder to read.
            _purchasesHolder = purchasesHolder ?? new MockPurchaseService();

            _predictedServerValues = new Queue<ComplexMoneyData>();
        }
        
        /// <summary>
        /// Checks only; nothing is subtracted or queued. When the money is short, the view is shown
        /// the missing amount.
        /// </summary>
        public bool CheckIfEnough(MoneyData price, string buyPlace)
        {
            if(_value.IsMoneyEnough(price))
            {
                return true;
            }
            else
            {
                ShowNeedMoney(price, buyPlace);
                return false;
            }
        }

        public bool TryBuy(MoneyData price, string buyPlace)
        {
            return TryBuy(price, buyPlace, true);
        }

        /// <summary>
        /// Checks the balance without subtracting or queueing anything, so the next server value is
        /// simply adopted if the queue is empty.
        /// </summary>
        public bool TryBuyWithoutPrediction(MoneyData price, string buyPlace)
        {
            return TryBuy(price, buyPlace, false);
        }

        /// <summary>
        /// Example: balance 100, buy 30 then 20, so the queue holds 70 and 50 and the view shows
        /// 50. If the server then sends 70, it matches the head and is dropped, and the shown 50
        /// stays. If the server sends 60 instead, the queue is cleared, an error is logged and 60
        /// becomes the value.
        /// </summary>
        public void UpdateValuesFromServer(ComplexMoneyData moneyData)
        {
            if(_predictedServerValues.Count > 0)
            {
                ComplexMoneyData predicted = _predictedServerValues.Dequeue();
                if(predicted.Equals(moneyData))
                {
                    // The value already on screen includes this purchase, so neither copying nor
                    // firing the event is needed.
                    return;
                }

                OnUnpredictedServerValues(predicted, moneyData);
            }

            _value.CopyFrom(moneyData);
            OnMoneyUpdated.Fire();
        }

        bool TryBuy(MoneyData price, string buyPlace, bool withPrediction)
        {
            bool isBoughtClientSide = Buy(price, withPrediction);

            if(isBoughtClientSide)
            {
                if(withPrediction)
                {
                    // A clone is queued because _value itself keeps changing with later purchases
                    // and server copies.
                    _predictedServerValues.Enqueue(_value.Clone());
                    OnMoneyUpdated.Fire();
                }
            }
            else
            {
                ShowNeedMoney(price, buyPlace);
            }

            return isBoughtClientSide;
        }

        bool Buy(MoneyData price, bool withPrediction)
        {
            if(_value.IsMoneyEnough(price))
            {
                if(withPrediction)
                {
                    _value.SubValue(price);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        void ShowNeedMoney(MoneyData price, string buyPlace)
        {
            // Example: price 50 of one type with 20 held gives needVal 30, the amount shown to the
            // player.
            int curVal = money.GetValue(price.type);
            int needVal = price.value - curVal;

            MoneyData dataForShow = new MoneyData(needVal, price.type);

            _view.ShowNeedMoney(dataForShow, buyPlace);
        }

        void OnUnpredictedServerValues(ComplexMoneyData predicted, ComplexMoneyData serverValue)
        {
            // After one mismatch the remaining predictions build on a wrong base, so all of them
            // are dropped and the server value is taken as the truth.
            _predictedServerValues.Clear();

            LogError(predicted, serverValue);
        }

        static void LogError(ComplexMoneyData predicted, ComplexMoneyData serverValue)
        {
            Debug.LogErrorFormat("[MoneyServerController] unpredicted money values: {0}, server: {1}", predicted, serverValue);
        }

        /// <summary>
        /// Falls back to the shared null instance when the holder has no purchase service.
        /// </summary>
        public IPurchaseService purchases => _purchasesHolder.purchases ?? MockPurchaseService.NULL_INSTANCE;
    }
}
