/*
 * Handles the case where the player does not have enough money. For dust it only shows a hint. For
 * other money types it opens a bank card offer window and sends a BankNeed request, then fills the
 * window with the first card named in the response. Only one offer runs at a time: _info marks it,
 * and it is cleared when the window info is disposed, which allows requests again.
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using CasualPoker.View.Bank;
using CasualPoker.View.Bonus;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View
{
    public class MoneyView : OneCommandDispathcerHolder, IMoneyView
    {
        private readonly MainController _mc;
        private readonly Permanent.Hint.HintManager _hintManager;

        /// <summary>
        /// Set after construction by SetAllBonusesManager; ShowNeedMoney passes it to the card
        /// listener.
        /// </summary>
        private AllEventsManager _allBonusManager;

        private BankCardOfferInfo _info;

        public MoneyView(MainController mc, Permanent.Hint.HintManager hm)
        {
            _mc = mc;
            _hintManager = hm;
        }

        public void SetAllBonusesManager(AllEventsManager abm)
        {
            _allBonusManager = abm;
        }

        #region IMoneyView

        public void ShowNeedMoney(MoneyData md, string placeOfMoneyRequest)
        {
            // A second request while an offer window is open is dropped with a warning.
            if (_info != null)
            {
                Debug.LogWarning("[MoneyView] ignore need money request. Other in progress");
                return;
            }

            if (md.type == MoneyData.EType.dust)
            {
                const string hintText = "ET_DUST_NOT_ENOUGH";
                _hintManager.ShowHint(Locale.GetText(hintText), SceneViews.Common.ResourceComponent.NOT_ENOUGH_COLOR);
                return;
            }

            var listener = new Bank.RealCardEventListener(_mc.commandDispatcher, _allBonusManager);
            _info = new BankCardOfferInfo(_mc.gameDataController, _mc.userController.moneyController, listener);
            _info.OnDispose += OnInfoDispose;
            // _info is assigned before the request goes out, so HandleResponse can find the open
            // window.
            Singleton<WinManager>.instance.ShowWindow(_info);

            var dto = new BankNeedMoneyRequestDto(md, placeOfMoneyRequest);
            SendCommand(dto);
        }

        #endregion

        #region BaseCommandController implementation

        public override bool requireAuthorization
        {
            get { return true; }
        }

        protected override EClientCommand command
        {
            get { return EClientCommand.BankNeed; }
        }

        protected override void HandleResponse(ResponseDto dto)
        {
            // A response that arrives after the window was closed is discarded.
            if (_info == null)
            {
                Debug.LogError("[MoneyView] ignore server request. Info is already disposed");
                return;
            }

            var bankResponseDto = dto as BankNeedResponseDto;
            // Only the first card id in the response is used.
            var card = _mc.userController.bankController.GetCardById(bankResponseDto.cards[0]);
            _info.SetCard(card);
        }

        #endregion

        #region Private

        private void OnInfoDispose()
        {
            _info.OnDispose -= OnInfoDispose;
            _info = null;
        }

        #endregion
    }
}
