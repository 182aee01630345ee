using System;
using System.Collections.Generic;
using NorleTia.Bank.Commands;
using UnityEngine;

namespace NorleTia.Bank
{
    /// <summary>
    /// Runs purchases through a store. A paid purchase is confirmed by a command from the
    /// confirm-command factory; when that command succeeds the purchase is consumed in the store.
    /// A command that fails leaves the purchase unconsumed and raises no bank event (the command's
    /// owner reports it).
    /// </summary>
    public class BankBehavior : MonoBehaviour
    {
        private IConfirmCommandFactory _commandFactory;
        private IBillingBehavior _billing;
        private readonly List<BaseConfirmCommand> _commands = new List<BaseConfirmCommand>();

        /// <summary>
        /// The products the store offers among the requested ids.
        /// </summary>
        public event Action<SkuInfo[]> OnGetInventoryFinish;

        /// <summary>
        /// A confirmed purchase was consumed in the store.
        /// </summary>
        public event Action OnConsumeSuccess;

        /// <summary>
        /// A purchase was not paid, or its consume failed; true when the player cancelled.
        /// </summary>
        public event Action<bool> OnConsumeFailed;

        /// <summary>
        /// Creates the bank on a new object. A null store means the stand-in store, which never
        /// takes payment.
        /// </summary>
        public static BankBehavior Create(IConfirmCommandFactory commandFactory, IBillingBehavior billing)
        {
            var go = new GameObject("BankBehavior");
            var bank = go.AddComponent<BankBehavior>();
            bank._commandFactory = commandFactory;
            bank._billing = billing ?? new UnpaidBillingBehavior();
            return bank;
        }

        public void TryUpdateInventory(string[] ids)
        {
            _billing.QueryInventory(ids, OnInventory);
        }

        public void BuyProduct(PurchaseData data)
        {
            _billing.Purchase(data, OnPurchased, OnPurchaseFailed);
        }

        private void OnInventory(SkuInfo[] infos)
        {
            OnGetInventoryFinish.Fire(infos);
        }

        private void OnPurchased(PurchaseResult result)
        {
            var command = _commandFactory.Create(new BankCommandContext(OnCommandFinished), result);
            _commands.Add(command);
            command.Run();
        }

        private void OnPurchaseFailed(bool cancelled)
        {
            OnConsumeFailed.Fire(cancelled);
        }

        private void OnCommandFinished(BaseConfirmCommand command, bool succeeded)
        {
            _commands.Remove(command);
            if (succeeded)
            {
                _billing.Consume(command.purchaseResult, OnConsumed, OnPurchaseFailed);
            }
        }

        private void OnConsumed()
        {
            OnConsumeSuccess.Fire();
        }

        /// <summary>
        /// Commands still waiting are dropped, so they clear what they set up.
        /// </summary>
        private void OnDestroy()
        {
            var commands = _commands.ToArray();
            _commands.Clear();
            foreach (var command in commands)
            {
                command.Cancel();
            }
        }
    }
}
