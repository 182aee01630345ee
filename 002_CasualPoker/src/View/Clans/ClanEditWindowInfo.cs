/*
 * Window parameters for clan editing that also fetch the clan's options. The constructor takes the
 * options from the profile cache when the clan is there. Otherwise it requests the clan info and
 * listens for profile answers. When the answer for this clan id arrives, it stores the options,
 * stops listening and raises GetOptionsEvent. Dispose stops listening in case no answer came.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Clans
{
    public class ClanEditWindowInfo : BaseWindowInfo
    {
        public readonly ICommandDispatcher dispatcher;
        public readonly IErrorHandler errorHandler;
        public readonly League[] leagues;

        private readonly int _clanId;
        private readonly IClanProfiles _clanProfiles;
        /// <summary>
        /// Null until cached or received options are stored.
        /// </summary>
        private ClanOptions _options;

        public ClanEditWindowInfo(int clanId, IClanProfiles clanProfiles, ICommandDispatcher cd, IErrorHandler eh, League[] leagues)
        {
            _clanId = clanId;
            _clanProfiles = clanProfiles;
            dispatcher = cd;
            errorHandler = eh;
            this.leagues = leagues;

            var info = _clanProfiles.TryGetClan(_clanId);
            if (info == null)
            {
                _clanProfiles.RequestClanInfo(_clanId);
                _clanProfiles.GetClanProfile += OnGetClanProfile;
            }
            else
            {
                _options = info.options;
            }
        }

        public ClanOptions options { get { return _options; } }

        public event Action GetOptionsEvent;

        public void Dispose()
        {
            _clanProfiles.GetClanProfile -= OnGetClanProfile;
        }

        /// <summary>
        /// Answers for other clans are ignored and leave the subscription in place.
        /// </summary>
        private void OnGetClanProfile(ClanInfo clanInfo)
        {
            if (clanInfo.id == _clanId)
            {
                // Unsubscribing before firing means later profile answers neither overwrite the
                // options nor raise the event again.
                _clanProfiles.GetClanProfile -= OnGetClanProfile;
                _options = clanInfo.options;
                GetOptionsEvent.Fire();
            }
        }

        public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.ClanEdit); } }
        public override bool isUrgent { get { return true; } }
        protected override bool isSingle { get { return true; } }
    }
}
