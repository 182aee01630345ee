/*
 * A bank card for a capsule offer. SetCard fills the shared card view, then looks up the capsule
 * type from the card's bonus and shows its title and icon. A click opens a capsule purchase
 * window. When that window reports a purchase without real money, the event listener is told which
 * card and capsule type were bought.
 */
using UnityEngine;

using NorleTia;
using NorleTia.WinSystem;

using Utils.Ngui;

using CasualPoker.Model;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Res;

using CasualPoker.View.Capsules.Wnd;

using CasualPoker.Logic;
using CasualPoker.Logic.Controllers;

namespace CasualPoker.View.Bank
{
	public class BankCapsuleCard : BankCardView
    {
		[SerializeField] protected UILabel _titleLabel;

		[SerializeField] protected UISprite _capsuleIcon;

		private static readonly Color32 NOT_ENOUGH_COLOR = new Color32(0xFF, 0x2E, 0x29, 0xFF);

		protected CapsuleType _capsuleType;

        public BankCapsuleCard()
        {
		}

        public override void SetCard(Model.Bank.BankCard bc)
        {
            SetInstantBuyState(false);
            _price.SetNotEnoughColor(NOT_ENOUGH_COLOR);
            base.SetCard(bc);

			// The bonus of this card is a CapsuleResource whose id selects the capsule. The
			// resolved type is kept for the click and purchase handlers.
			CapsuleResource res = bc.bonus as CapsuleResource;
            _capsuleType = _gameData.GetCapsuleById(res.capsuleTypeId);

            _titleLabel.text = _capsuleType.title;
            NGUIUtils.SetSprite(_capsuleIcon, ViewConstants.GetCapsuleViewName(_capsuleType));
		}

		protected override void HandleCardClick()
		{
            var capsuleWindowInfo = new CapsuleWindowBuyInfo(_capsuleType, _card, _moneyController, OnBuyNotRealSuccess);
            Singleton<WinManager>.instance.ShowWindow(capsuleWindowInfo);
		}

		protected override void OnBuyForNotRealMoneySuccess()
		{
			_eventListener.OnBuyCapsuleCard(_card, _capsuleType);
		}

        /// <summary>
        /// Adapts the window callback, which passes the window info, to the parameterless purchase
        /// hook.
        /// </summary>
        private void OnBuyNotRealSuccess(CapsuleWindowInfo info)
        {
            OnBuyForNotRealMoneySuccess();
        }
    }
}
