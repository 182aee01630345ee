/*
 * Creates the chat tab view through the base Init and initialises it with the chat params. It
 * forwards the view's clan and player profile events under the same names. The tab starts hidden,
 * so the owning screen decides when it shows.
 */
using System;
using CasualPoker.View.Clans.Tabs;

namespace CasualPoker.View.Clans.ClanChat
{
    public class ClanChatTabViewController : ClanTabViewController
    {
        private ClanChatTabView _chatTabView;

        public event Action<int> ShowClanProfileEvent;
        public event Action<int> ShowPlayerProfileEvent;

        public void Init(ClanChatParams ccp)
        {
            // The as cast yields null when the base Init returns a view of another type.
            _chatTabView = Init() as ClanChatTabView;
            _chatTabView.Init(ccp);
            _chatTabView.ShowClanProfileEvent += OnShowClanProfileEvent;
            _chatTabView.ShowPlayerProfileEvent += OnShowPlayerProfileEvent;
            Hide();
        }

        private void OnShowPlayerProfileEvent(int playerId)
        {
            ShowPlayerProfileEvent.Fire(playerId);
        }

        private void OnShowClanProfileEvent(int clanId)
        {
            ShowClanProfileEvent.Fire(clanId);
        }
    }
}
