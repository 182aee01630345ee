/*
 * Window info for the friends invite window: it carries the invitable friends to list and a
 * callback that SendInvite passes the chosen friend to. It names the FriendsInvite window type,
 * reports not urgent and returns true for isSingle.
 */
using System;
using NorleTia.Social;
using NorleTia.WinSystem;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Clans.Friends
{
    public class FriendsInviteInfo : BaseWindowInfo
    {
        public readonly SNInviteFriend[] invitables;
        private readonly Action<SNInviteFriend> _callback;

        public FriendsInviteInfo(SNInviteFriend[] invitables, Action<SNInviteFriend> callback)
        {
            this.invitables = invitables;
            _callback = callback;
        }

        public void SendInvite(SNInviteFriend sif)
        {
            _callback.Invoke(sif);
        }

        public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.FriendsInvite); } }
        public override bool isUrgent { get { return false; } }
        protected override bool isSingle { get { return true; } }
    }
}
