/*
 * Links the game's bank cards and promos to a store billing layer. The constructor subscribes to
 * card and promo updates, creates a BankBehavior that survives scene loads, and asks it for
 * inventory of every real-money card and promo id. When the inventory arrives, the SKUs are stored
 * and the service is marked initialized once. BuyProduct only forwards ids present in that
 * inventory. The bank builds a ConfirmCommand through IConfirmCommandFactory; that command sends
 * the purchase to the game server with an MD5 hash of the receipt JSON. It then waits for a
 * success or PaymentFailed event carrying the same hash, which completes it and raises this
 * service's events. Dispose undoes the subscriptions and destroys the bank object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NorleTia;
using NorleTia.Analytics;
using NorleTia.Bank;
using NorleTia.Bank.Commands;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Events;
using JetBrains.Annotations;
using MiniJSON;
using UnityEngine;
using E_ErrorCode = CasualPoker.Logic.Controllers.Errors.E_ErrorCode;

namespace CasualPoker.Purchases
{
    /// <summary>
    /// Логика обработки покупок и их состояний в игре
    /// </summary>
    public class PurchaseService : IPurchaseService, IConfirmCommandFactory, IDisposable
    {
        public const string OBJECT_NAME = "PurchaseService";

        /// <summary>
        /// May be null; InitBank then hands BankBehavior.Create a null billing behavior.
        /// </summary>
        private readonly ICustomBillingFactory _customBillingFactory;

        private BankBehavior _bank;
        private IPurchaseUser _user;
        private IErrorHandler _errorHandler;
        /// <summary>
        /// Written only by OnInventoryGet; read by TryGetSku, BuyProduct, GetCurrentIds and
        /// ConfirmCommand.
        /// </summary>
        private SkuInfo[] _skuInfos;

        /// <summary>
        /// Флаг готовности сервиса, как только в него придет доступ ко всем видам покупок - становится true и можно дергать API
        /// </summary>
        public bool initialized { get; private set; }

        public event Action Initialized;
        public event Action<string> PurchaseSucceeded;
        public event Action PurchaseFailedCritical;
        public event Action PurchaseFailedNotCritical;

        public PurchaseService(IPurchaseUser user, IErrorHandler errorHandler, [CanBeNull] ICustomBillingFactory customBillingFactory)
        {
            _user = user;
            _errorHandler = errorHandler;

            // Both card and promo updates rerun UpdateInventory, because the inventory query needs
            // ids from both sources.
            _user.bankController.OnCardsUpdated += UpdateInventory;
            _user.bankController.bankPromos.PromosUpdated += UpdateInventory;

            _customBillingFactory = customBillingFactory;

            InitBank();
        }

        /// <summary>
        /// Возвращает инфу о карте в банке, если она есть в инвентаре
        /// </summary>
        /// <param name="cardName">Название карты</param>
        /// <param name="sku">Информация о карте</param>
        /// <returns>Находится ли карта в инвентаре</returns>
        public bool TryGetSku(string cardName, out SkuInfo sku)
        {
            // Returns false before initialization. It also returns false when initialization
            // happened without an inventory, leaving _skuInfos null.
            if (initialized && _skuInfos != null)
            {
                foreach (var skuInfo in _skuInfos)
                {
                    if (skuInfo.id == cardName)
                    {
                        sku = skuInfo;
                        return true;
                    }
                }
            }

            sku = default(SkuInfo);

            return false;
        }

        private void InitBank()
        {
            // TryToCreate may itself return null; either way the result goes straight to
            // BankBehavior.Create.
            IBillingBehavior billingBehavior = _customBillingFactory != null ? _customBillingFactory.TryToCreate() : null;
            _bank = BankBehavior.Create(this, billingBehavior);
            _bank.OnGetInventoryFinish += OnInventoryGet;
            _bank.OnConsumeSuccess += OnConsumeSuccess;
            _bank.OnConsumeFailed += OnConsumeFailed;
            // Keeps the bank object alive across scene loads; only Dispose destroys it.
            _bank.gameObject.DontDestroyOnLoad();

            // First attempt. It returns early while cards or promos are not loaded yet, and the
            // subscribed events retry later.
            UpdateInventory();
        }

        /// <summary>
        /// Подгрузка инвентаря из карт в банке
        /// </summary>
        private void UpdateInventory()
        {
            // Nothing is requested until both cards and promos are loaded, so the id set is built
            // from complete data.
            if (_user.bankController.allCards == null || _user.bankController.allCards.Length == 0 || !_user.bankController.bankPromos.isInited)
                return;

            // Starts from the ids already in the inventory, which is an empty set until
            // initialization, so countBefore measures what is already known.
            HashSet<string> currentIds = GetCurrentIds();
            int countBefore = currentIds.Count;

            // Забираем все id карт, которые могут быть куплены за реальные деньги
            foreach (BankCategory category in _user.bankController.allCards)
            {
                foreach (BankCard card in category.cards)
                    if (card.price.type == MoneyData.EType.real)
                        currentIds.Add(card.name);
            }

            // Забираем все id карт промок
            if (_user.bankController.bankPromos.allPromos != null)
            {
                foreach (BankPromo bankPromo in _user.bankController.bankPromos.allPromos)
                    currentIds.Add(bankPromo.bankCard);
            }

            // Если были карты по реальным ценам, то обновляем инвентарь
            if (currentIds.Count > 0)
            {
                // isEqualIds is true only when the set grew. Example: the inventory holds 3 ids
                // and a promo adds 1, so 4 > 3 and all 4 are requested. If nothing new appears,
                // the count stays at 3 and the request is skipped. Before initialization
                // countBefore is 0, so any id triggers a request.
                bool isEqualIds = currentIds.Count > countBefore;
                if (isEqualIds)
                    _bank.TryUpdateInventory(currentIds.ToArray());
                else
                    Log.Warning($"[PurchaseService] same ids. Don't update inventory: {currentIds.Count}");
            }
            else
            {
                Log.Warning("[PurchaseService] No real price cards");
                // With no real-money products the service becomes initialized without any
                // inventory; _skuInfos stays null, and BuyProduct then reports card-not-found.
                SetInitialized();
            }
        }

        /// <summary>
        /// Происходит покупка товара
        /// </summary>
        /// <param name="cardId">Id карты в банке</param>
        public bool BuyProduct(string cardId)
        {
            // True only means the request went to the bank; the outcome arrives later through the
            // events. Both refusals also go through the error handler.
            if (!initialized)
            {
                _errorHandler.HandleError(E_ErrorCode.PurchaseNotInitialized);
                return false;
            }

            if (_skuInfos != null && _skuInfos.Any(si => si.id == cardId))
            {
                // Only the card id is filled in; the other PurchaseData fields are null or empty.
                var data = new PurchaseData(null, null, cardId, string.Empty, null);
                _bank.BuyProduct(data);
            }
            else
            {
                _errorHandler.HandleError(E_ErrorCode.PurchaseCardNotFound);
                Debug.LogErrorFormat("[PurchaseService] No '{0}' card in inventory", cardId);
                return false;
            }

            return true;
        }

        public void Dispose()
        {
            _user.bankController.bankPromos.PromosUpdated -= UpdateInventory;
            _user.bankController.OnCardsUpdated -= UpdateInventory;

            // Unity's object bool check, which is also false once the bank object has been
            // destroyed.
            if (_bank)
            {
                _bank.OnGetInventoryFinish -= OnInventoryGet;
                _bank.OnConsumeSuccess -= OnConsumeSuccess;
                _bank.OnConsumeFailed -= OnConsumeFailed;
                UnityEngine.Object.Destroy(_bank.gameObject);
                _bank = null;
            }
        }
    
        /// <summary>
        /// Empty before initialization, so UpdateInventory's first request covers every id it
        /// collects.
        /// </summary>
        private HashSet<string> GetCurrentIds()
        {
            HashSet<string> ids = new HashSet<string>();

            if (initialized && _skuInfos != null)
            {
                foreach (SkuInfo info in _skuInfos)
                    ids.Add(info.id);
            }

            return ids;
        }

        /// <summary>
        /// Runs on every inventory result and replaces _skuInfos each time, but Initialized fires
        /// only on the first call.
        /// </summary>
        private void OnInventoryGet(SkuInfo[] infos)
        {
            _skuInfos = infos;
            SetInitialized();
        }

        private void OnConsumeSuccess()
        {
            Log.Write(OBJECT_NAME, "OnConsumeSuccess()");
        }

        private void OnConsumeFailed(bool cancelled)
        {
            // A cancelled consume counts as non-critical; any other failure is critical and is
            // also reported to the error handler.
            Log.Write(OBJECT_NAME, "OnConsumeFailed({0})", cancelled);
            if (cancelled)
                OnPurchaseFailedNotCritical();
            else
                OnPurchaseFailedCritical();
        }

        /// <summary>
        /// Неудачная покупка, но не критическая
        /// </summary>
        private void OnPurchaseFailedNotCritical()
        {
            PurchaseFailedNotCritical.Fire();
        }

        /// <summary>
        /// Неудачная покупка, критическая
        /// </summary>
        private void OnPurchaseFailedCritical()
        {
            _errorHandler.HandleError(E_ErrorCode.PurchaseFailed);
            PurchaseFailedCritical.Fire();
        }

        /// <summary>
        /// Успешная покупка
        /// </summary>
        /// <param name="cardId">Id купленной карты</param>
        private void OnPurchaseSucceeded(string cardId, string hash)
        {
            TryToLogInAppPurchase(cardId, hash);
            PurchaseSucceeded.Fire(cardId);
        }

        /// <summary>
        /// Отсылает аналитику если SKU найден
        /// </summary>
        /// <param name="cardId">Id купленной карты</param>
        private void TryToLogInAppPurchase(string cardId, string hash)
        {
            SkuInfo skuInfo;
            if (TryGetSku(cardId, out skuInfo))
            {
                var card = _user.bankController.GetCardById(cardId);
                // Falls back to 1 when the card is not a bank card, for example a promo id, or
                // when its bonus is not money.
                int coins = 1;
                if (card != null && card.bonus.res == CasualPoker.Model.Res.EResource.money)
                {
                    var resource = card.bonus as CasualPoker.Model.Res.MoneyResource;
                    coins = resource.money.value;
                }

                // The store price string is normalized before parsing, so "4,99" becomes "4.99"
                // and parses invariantly as 4.99.
                TrackGameEvent.LogInAppPurchase(skuInfo.id, coins, double.Parse(skuInfo.price.Replace(',', '.'), CultureInfo.InvariantCulture), skuInfo.currencyCode, hash);
            }
        }

        private void SetInitialized()
        {
            // The guard lets OnInventoryGet and UpdateInventory both call this while Initialized
            // fires at most once.
            if (!initialized)
            {
                initialized = true;
                Initialized.Fire();
            }
        }
    
        /// <summary>
        /// The bank calls this to get the command that confirms a store purchase with the game
        /// server.
        /// </summary>
        BaseConfirmCommand IConfirmCommandFactory.Create(BankCommandContext context, PurchaseResult result)
        {
            return new ConfirmCommand(context, result, this);
        }
    
        /// <summary>
        /// Calls back for the first PaymentFailed event whose purchaseHash equals the hash given at
        /// construction. Values that are not PaymentFailedEvent are logged and skipped.
        /// </summary>
        private class PaymentFailedListener : IEventListener
        {
            private Action<PaymentFailedEvent> _onHandled;
            private string _hash;

            public PaymentFailedListener(Action<PaymentFailedEvent> onHandled, string hash)
            {
                _onHandled = onHandled;
                _hash = hash;
            }

            public EEventType eventType => EEventType.PaymentFailed;

            public void OnRegistered(Dictionary<int, BaseEvent> events)
            {
            }

            public void OnUnregistered()
            {
            }

            public void OnEventsUpdated(Dictionary<int, BaseEvent> events)
            {
                foreach (var kv in events)
                {
                    var e = kv.Value as PaymentFailedEvent;
                    if (e == null)
                    {
                        Log.Error("[PaymentFailedListener] unexpected event type: " + kv.Value.type);
                        continue;
                    }

                    if (e.purchaseHash == _hash)
                    {
                        _onHandled(e);
                        // Only the first matching event in one update is handled.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// One per store purchase result. Run registers this object for the card's success event
        /// type plus a PaymentFailedListener, both matched on the receipt hash. It then sends the
        /// buy request, and Clear unregisters both listeners.
        /// </summary>
        class ConfirmCommand : BaseConfirmCommand, IEventListener
        {
            private PurchaseService _owner;
            private string _cardId;
            private EEventType _eventType;
            private string _hash;
            private IEventListener _paymentFailedListener;

            public ConfirmCommand(BankCommandContext context, PurchaseResult purchaseResult, PurchaseService owner) : base(context, purchaseResult)
            {
                _owner = owner;
            }

            public override void Run()
            {
                // Becomes the default struct when there is no inventory or no matching id; the
                // empty-id check below detects that case.
                SkuInfo skuInfo = _owner._skuInfos != null ? _owner._skuInfos.FirstOrDefault(si => si.id == _purchaseResult.data.cardId) : default(SkuInfo);
                _cardId = _purchaseResult.data.cardId;

                // Must be set before RegisterBasicListener below, since this listener reports
                // _eventType as its event type.
                _eventType = GetEventType(_cardId, _owner._user.bankController);

                string json = _purchaseResult.json;
                // The receipt is parsed into a dictionary so the store price and currency can be
                // added before it is sent.
                var dict = (IDictionary<string, object>)Json.Deserialize(json);

                if (!string.IsNullOrEmpty(skuInfo.id))
                {
                    Log.Write("ConfirmCommand", "SKU info id={0} price={1} currencyCode={2}", skuInfo.id, skuInfo.price, skuInfo.currencyCode);
                    dict["paymentCurrency"] = new Dictionary<string, object>() {
                        { "currency", skuInfo.currencyCode },
                        { "amount", skuInfo.price }
                    };
                }
                else
                {
                    Log.Error("[ConfirmCommand] No SKU info for '{0}'", _purchaseResult.data.cardId);
                }

                // The hash is computed from the raw receipt string, not from the extended
                // dictionary; server events are matched against this value.
                _hash = HashUtils.MD5Hash(json);
                Log.Write("ConfirmCommand", "Run() hash=" + _hash);

                _owner._user.eventController.RegisterBasicListener(this);
                _owner._user.eventController.RegisterBasicListener(_paymentFailedListener = new PaymentFailedListener(OnPaymentFailed, _hash));

                //Запрашиваем у сервера сведения о покупке карты или начислении бонуса
                _owner._user.commandDispatcher.SendCommand(CasualPoker.Dto.Request.BankBuyRequestDto.BuyForReal(_owner._user.bankController, _cardId, dict, _hash));
            }

            protected override void Clear()
            {
                Log.Write("ConfirmCommand", "Clear()");
                // _cardId is set only in Run, so a command cleared before running does not
                // unregister listeners it never registered.
                if (_cardId != null)
                {
                    _owner._user.eventController.UnregisterListener(this);
                    _owner._user.eventController.UnregisterListener(_paymentFailedListener);
                }
            }

            EEventType IEventListener.eventType => _eventType;

            void IEventListener.OnRegistered(Dictionary<int, BaseEvent> events)
            {
            }

            void IEventListener.OnUnregistered()
            {
            }

            void IEventListener.OnEventsUpdated(Dictionary<int, BaseEvent> events)
            {
                Log.Write("ConfirmCommand", "OnEventsUpdated() hash=" + _hash);
                // Each event value is cast to IHasPurchaseHash, both for this log and for the
                // match below.
                Log.Write("ConfirmCommand", "OnEventsUpdated() events purchaseHashs=" + String.Join(",", events.Values.Cast<IHasPurchaseHash>().Select(hph => hph.purchaseHash).ToArray()));

                // Any event with the same hash counts as success: the command completes first,
                // then the service logs analytics and raises PurchaseSucceeded.
                if (events.Values.Cast<IHasPurchaseHash>().Any(hph => hph.purchaseHash == _hash))
                {
                    Log.Write("ConfirmCommand", "OnEventsUpdated() Succeed");
                    Succeed();
                    _owner.OnPurchaseSucceeded(_cardId, _hash);
                }
            }

            private void OnPaymentFailed(PaymentFailedEvent pfe)
            {
                Log.Write("ConfirmCommand", "OnPaymentFailed() Fail: " + pfe.isCriticalError);
                if (pfe.isCriticalError)
                {
                    Fail();
                    _owner.OnPurchaseFailedCritical();
                }
                else
                {
                    // A non-critical failure still calls Succeed, so the command finishes normally
                    // and only the service reports the soft failure.
                    Succeed();
                    _owner.OnPurchaseFailedNotCritical();
                }
            }


            /// <summary>
            /// Capsule cards and other cards map to different success event types, and promo ids
            /// map to promo success. An unknown id is logged and also falls back to promo success.
            /// </summary>
            private static EEventType GetEventType(string cardId, IBankController bc)
            {
                var card = bc.GetCardById(cardId);
                if (card != null)
                    return card.isCapsuleCategory ? EEventType.PaymentCapsuleSuccess : EEventType.PaymentGoodSuccess;

                var promo = BankControllerHelper.GetPromo(bc.bankPromos, cardId);
                if (promo != null)
                    return EEventType.PaymentPromoSuccess;

                Debug.LogError("[PurchaseService.ConfirmCommand] unknown cardId: " + cardId);
                return EEventType.PaymentPromoSuccess;
            }
        }
    }
}
