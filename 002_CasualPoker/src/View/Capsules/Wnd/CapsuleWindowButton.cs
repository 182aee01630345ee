/*
 * Shows a capsule's price on a button and re-renders it whenever the attached money controller
 * reports a money change. CapsuleWindowInfo holds the capsule type, money controller and success
 * callback shared by the window variants. Its TryBuy charges currentPrice through the money
 * controller and invokes the callback only when the charge succeeds. CapsuleWindowBuyInfo takes
 * its price from a bank card and sends real-money prices to a store purchase instead.
 * CapsuleWindowSimpleInfo carries only a capsule type and an empty price.
 */
using System;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Capsules;
using CasualPoker.View.SceneViews.Common;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Capsules.Wnd {
	public class CapsuleWindowButton : MonoBehaviour {
		[SerializeField]
		protected ResourceComponent _priceView;

		private IMoneyController _moneyController;
		/// <summary>
		/// Cached so a money update can redraw the price without the caller passing the info again.
		/// </summary>
		private CapsuleWindowInfo _lastInfo;

		public Action OnButtonClick;

		public void SetData(CapsuleWindowInfo info) {
			UpdatePrice(info);
		}

		public void UpdatePrice(CapsuleWindowInfo info) {
			_lastInfo = info;
			// The subscription is moved to the info's controller before rendering, so a new
			// controller on a later call takes over the update events.
			CheckMoneyControllerUpdate(_lastInfo.moneyController);
			_priceView.ShowMoney(info.bankCard, info.moneyController);
		}

		/// <summary>
		/// Does nothing when the same controller instance comes in again, so the handler is never
		/// added twice. Otherwise it unsubscribes from the old controller and subscribes to the new
		/// one; passing null only detaches.
		/// </summary>
		private void CheckMoneyControllerUpdate(IMoneyController mc) {
			if (ReferenceEquals(_moneyController, mc)) {
				return;
			}

			if (_moneyController != null) {
				_moneyController.OnMoneyUpdated -= OnMoneyUpdated;
			}
			_moneyController = mc;
			if (_moneyController != null) {
				_moneyController.OnMoneyUpdated += OnMoneyUpdated;
			}
		}

		private void OnMoneyUpdated() {
			if (_lastInfo != null) {
				UpdatePrice(_lastInfo);
			}
		}

		[UsedImplicitly]
		private void OnClick() {
			OnButtonClick.Fire();
		}

		[UsedImplicitly]
		private void OnDestroy() {
			// Clearing the cached info first means a late money event cannot redraw. Passing null
			// then drops the subscription.
			_lastInfo = null;
			CheckMoneyControllerUpdate(null);
		}
	}

	public class CapsuleWindowBuyInfo : CapsuleWindowInfo {
		private readonly BankCard _bankCard;

		public CapsuleWindowBuyInfo(
			CapsuleType ct,
			BankCard bc,
			IMoneyController mc,
			Action<CapsuleWindowInfo> successActionCallback
		) : base(ct, mc, successActionCallback) {
			_bankCard = bc;
		}

		public override BankCard bankCard {
			get {
				return _bankCard;
			}
		}

		public override MoneyData currentPrice {
			get {
				return _bankCard.price;
			}
		}

		public override bool TryBuy() {
			// A real-money price is handed to the store purchase flow and reported as handled at
			// once, without running the success callback here.
			if (_bankCard.price.type == MoneyData.EType.real) {
				Bank.PurchaseWaiting.BuyProduct(moneyController.purchases, _bankCard.name);
				return true;
			}

			return base.TryBuy();
		}
	}

	public abstract class CapsuleWindowInfo : NorleTia.WinSystem.BaseWindowInfo {
		public readonly CapsuleType capsuleType;
		public readonly IMoneyController moneyController;
		private readonly Action<CapsuleWindowInfo> _successActionCallback;

		public CapsuleWindowInfo(CapsuleType ct, IMoneyController mc, Action<CapsuleWindowInfo> successActionCallback) {
			capsuleType = ct;
			moneyController = mc;
			_successActionCallback = successActionCallback;
		}

		public virtual BankCard bankCard {
			get {
				return null;
			}
		}

		public abstract MoneyData currentPrice { get; }

		public override NorleTia.WinSystem.WindowType windowType {
			get {
				return Windows.PokerWindowType.Get(Windows.EWindowType.CapsuleInfo);
			}
		}

		public override bool isUrgent {
			get {
				return false;
			}
		}

		protected override bool isSingle {
			get {
				return true;
			}
		}

		/// <summary>
		/// Charges currentPrice with the fixed purchase-place tag and runs the success callback
		/// with this info only when the money controller accepts the charge.
		/// </summary>
		public virtual bool TryBuy() {
			var res = moneyController.TryBuy(currentPrice, GenerateBuyPlaceStr());

			if (res) {
				CallSuccessCallback();
			}

			return res;
		}

		public void CallSuccessCallback() {
			_successActionCallback.Invoke(this);
		}

		private string GenerateBuyPlaceStr() {
			return "capsuleWindow";
		}
	}

	/// <summary>
	/// Only for showing capsule information: it has no money controller, no callback and a price of
	/// MoneyData.empty.
	/// </summary>
	public class CapsuleWindowSimpleInfo : CapsuleWindowInfo {
		public CapsuleWindowSimpleInfo(CapsuleType ct) : base(ct, null, null) {
		}

		public override MoneyData currentPrice {
			get {
				return MoneyData.empty;
			}
		}
	}
}
