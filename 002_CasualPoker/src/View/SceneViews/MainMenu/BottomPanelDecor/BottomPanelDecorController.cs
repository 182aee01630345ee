/*
 * Shows a decoration on the bottom panel's Bank button while the bank has a promo of type
 * bankOffer. The controller creates one decorator, but only when both a Bank button and a prefab
 * are present. The decorator re-checks visibility whenever the promos change and stops listening
 * once Clear disposes it.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.View.GameScroll;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.BottomPanelDecor
{
	public class BottomPanelDecorController : MonoBehaviour
	{
		[SerializeField]
		protected Transform _bankDecorPrefab;

		private PromoBankButtonDecorator _promoDecorator;

		public void Init(MainController mc, BottomPanelButtonController buttonController)
		{
			BottomPanelButton bankButton = buttonController.GetButton("Bank");
			// With no Bank button or no prefab assigned, no decorator is created and Clear does
			// nothing.
			if (bankButton != null && _bankDecorPrefab != null)
			{
				_promoDecorator = new PromoBankButtonDecorator(mc.userController.bankController.bankPromos, bankButton, _bankDecorPrefab);
			}
		}

		public void Clear()
		{
			if (_promoDecorator != null)
			{
				_promoDecorator.Dispose();
				// Nulling the field makes a second Clear call do nothing.
				_promoDecorator = null;
			}
		}
	}

	public class PromoBankButtonDecorator : BottomButtonDecorator
	{
		private readonly IBankPromos _promos;

		public PromoBankButtonDecorator(IBankPromos promos, BottomPanelButton b, Transform prefab) : base(b, prefab)
		{
			_promos = promos;
			_promos.PromosUpdated += OnPromosUpdated;
			// Applied once here so the decor matches promos that already exist before any update
			// event arrives.
			UpdateViewState();
		}

		protected override void DisposeInternal()
		{
			_promos.PromosUpdated -= OnPromosUpdated;
		}

		protected override bool IsNeedToShowDecor()
		{
			// The decor is visible when at least one promo of type bankOffer is found.
			return BankControllerHelper.GetPromoOfType(_promos, Model.Bank.EPromo.bankOffer) != null;
		}

		private void OnPromosUpdated()
		{
			UpdateViewState();
		}
	}
}
