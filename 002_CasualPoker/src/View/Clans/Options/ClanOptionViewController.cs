/*
 * Connects the clan options form to the server. It registers with the error handler to catch the
 * swearing error code, listens to the form's create and edit clicks, checks the title, and sends a
 * create or edit command. InitAsCreation shows the creation form at once, while InitAsEdit only
 * prepares the form and ShowEdit opens it with existing options.
 */
using System;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Clans.Tabs;

namespace CasualPoker.View.Clans.Options
{
    public class ClanOptionViewController : ClanTabViewController, ICustomErrorHandler
    {
        private const int MIN_CLAN_NAME_LENGHT = 3;
        private const int CLAN_SWEAR_ERROR_CODE = 342;

        #region PRIVATE FIELDS

        private ClanOptionView _view;
        private ICommandDispatcher _dispatcher;
        private IErrorHandler _errorHandler;

        #endregion

        #region EVENTS

        public event Action SendEditEvent;

        #endregion

        #region PUBLIC METHODS

        public void InitAsCreation(ICommandDispatcher cd, IErrorHandler eh, IMoneyController mc, MoneyData clanCreatePrice,
            League[] leagues)
        {
            InitCommon(cd, eh);
            _view.InitAsCreation(mc, clanCreatePrice, leagues);
            _view.ShowClanCreation();
        }

        public void InitAsEdit(ICommandDispatcher cd, IErrorHandler eh, League[] leagues)
        {
            InitCommon(cd, eh);
            _view.InitAsEdit(leagues);
        }
        
        public void ShowEdit(ClanOptions co)
        {
            Show();
            _view.ShowClanEdit(co);
        }

        #endregion

        #region ICustomErrorHandler METHODS

        public bool TryToHandleError(int code)
        {
            // Only the swearing code is claimed, and only while this view is active; any other
            // code returns false.
            if (isViewActive && code == CLAN_SWEAR_ERROR_CODE)
            {
                _view.ShowError(Locale.GetText("ET_CLAN_CREATE_ERROR_SWEARING"));
                return true;
            }

            return false;
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Unregisters from the error handler joined in InitCommon.
        /// </summary>
        private void OnDestroy()
        {
            if (_errorHandler != null)
            {
                _errorHandler.customHandlers.RemoveHandler(this);
            }
        }

        private void InitCommon(ICommandDispatcher cd, IErrorHandler eh)
        {
            _dispatcher = cd;
            _errorHandler = eh;
            _errorHandler.customHandlers.AddHandler(this);
            _view = Init() as ClanOptionView;
            _view.ClickCreateClan += OnClickCreateClan;
            _view.ClickEditClan += OnClickEditClan;
        }

        private void OnClickEditClan()
        {
            TrySendOptionsRequest(true);
        }

        private void OnClickCreateClan()
        {
            TrySendOptionsRequest(false);
        }

        private void TrySendOptionsRequest(bool edit)
        {
            // A null title or one under three characters, such as "ab", is rejected with a
            // localized error; ShowError also closes the wait window the view opened.
            if (_view.data.title == null || _view.data.title.Length < MIN_CLAN_NAME_LENGHT)
            {
                _view.ShowError(Locale.GetText("ET_CLAN_CREATE_ERROR_SHORT_NAME"));
                return;
            }

            if (edit)
            {
                _dispatcher.SendCommand(ClanCreateRequestDto.Edit(_view.data));
                // SendEditEvent fires right after the edit command is sent, without waiting for a
                // reply.
                if (SendEditEvent != null)
                {
                    SendEditEvent();
                }
            }
            else
            {
                _dispatcher.SendCommand(ClanCreateRequestDto.Create(_view.data));
            }
        }

        #endregion
    }
}
