/*
 * Connects the clan search tab to the command dispatcher. Init registers a handler for ClanSearch
 * responses, gets the view from the base Init and subscribes to the view's events. Each
 * SearchEvent sends a ClanSearchRequestDto built from the filter, and the response's clan infos
 * are passed to the view. Selecting a clan is forwarded as ShowClanProfileEvent.
 */
using System;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Clans;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Clans.Tabs;
using EClientCommand = CasualPoker.Model.CommandType.EClientCommand;

namespace CasualPoker.View.Clans.ClanSearch
{
    public class ClanSearchTabViewController : ClanTabViewController
    {
        private ClanSearchTabView _view;
        private ICommandDispatcher _dispatcher;

        public event Action<int> ShowClanProfileEvent;

        public void Init(ICommandDispatcher cd, int maxClanMembers, League[] leagues)
        {
            _dispatcher = cd;
            _dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.ClanSearch, SearchHandler);

            _view = Init() as ClanSearchTabView;
            _view.Init(maxClanMembers, leagues);
            
            _view.SearchEvent += OnSearchEvent;
            _view.ShowClanEvent += OnShowClanEvent;
        }

        private void OnShowClanEvent(int clanId)
        {
            ShowClanProfileEvent.Fire(clanId);
        }

        private void SearchHandler(ResponseDto responseDto)
        {
            var clanData = responseDto as ClanInfosResponseDto;
            _view.ShowSearchResult(clanData.infos);
        }

        private void OnDestroy()
        {
            // Unregisters only when Init has set a dispatcher.
            if (_dispatcher != null)
            {
                _dispatcher.commandRegistrator.UnregisterCommandHandler(EClientCommand.ClanSearch, SearchHandler);
            }
        }

        private void OnSearchEvent(ClanSearchFilter filter)
        { 
            _dispatcher.SendCommand(new ClanSearchRequestDto(filter));
        }

        public override void Show()
        {
            base.Show();

            // The view's Show resets the filter and starts a fresh search each time the tab is
            // shown.
            _view.Show();
        }
    }
}
