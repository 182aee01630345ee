/*
 * Shows the chat tab of the player's own clan. The tab has a header with the clan title, tag, icon
 * and online count, a scrolling list of clan events with an empty placeholder, an optional capsule
 * panel and a message button. Init stores the services from the params and wires the list-item and
 * message-button events once. After that, whenever the object is enabled and the user has a
 * nonzero clan id, Activate subscribes to clan event and profile events and starts a periodic
 * timer; OnDisable removes them again through ClearState. Clan data comes first from the profile
 * cache and is then refreshed by a request whose answer arrives in OnGetClanProfile. Actions on
 * list items become commands sent through the dispatcher, and profile requests are raised as
 * events for the owner to handle.
 */
using System;
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Clans.Events;
using CasualPoker.View.Clans.ClanCapsule;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Clans.ClanScroll;
using CasualPoker.View.Clans.Tabs;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Clans.ClanChat
{
    public class ClanChatTabView : ClanTabView
    {
        /// <summary>
        /// Seconds between timer ticks, each of which refreshes either the full clan info or only
        /// the members' online status.
        /// </summary>
        private const float USER_STATUS_UPDATE_PERIOD = 11f;
        [SerializeField] protected UILabel _clanTitle;
        [SerializeField] protected UILabel _clanTag;
        [SerializeField] protected PrefabIcon _clanIcon;
        [SerializeField] protected ClanScrollContentManager _scrollContentManager;
        [SerializeField] protected ClanChatMessageButton _messageButton;
        [SerializeField] protected UILabel _onlineLabel;
        [SerializeField] protected GameObject _emptyView;
        [SerializeField] protected ClanCapsuleView _capsuleView;

        private ICommandDispatcher _dispatcher;
        private IClanEvents _clanEvents;
        private IClanProfiles _clanProfiles;
        private User _user;
        /// <summary>
        /// Last clan info shown in the header; null until the cache or a request answer supplies
        /// it.
        /// </summary>
        private ClanInfo _clanInfo;

        /// <summary>
        /// Raised with the user's clan id when the info button is clicked.
        /// </summary>
        public event Action<int> ShowClanProfileEvent;
        /// <summary>
        /// Raised with a player id when a list item asks for its user's or its author's profile.
        /// </summary>
        public event Action<int> ShowPlayerProfileEvent;

        /// <summary>
        /// Must run before the object is first enabled with a clan, because OnEnable and Activate
        /// read _user, _clanEvents and _clanProfiles from here. The list and message-button
        /// handlers wired here are not touched by ClearState, so they stay connected across enable
        /// and disable cycles.
        /// </summary>
        public void Init(ClanChatParams ccp)
        {
            _dispatcher = ccp.dispatcher;
            _clanEvents = ccp.clanEvents;
            _clanProfiles = ccp.clanProfiles;
            _user = ccp.user;

            _scrollContentManager.Init(_user.playerData.id, _user.clanId, _clanProfiles, ccp.clanSettings);
            _scrollContentManager.scrollEvents.JoinAccept += OnJoinAccept;
            _scrollContentManager.scrollEvents.JoinReject += OnJoinReject;
            _scrollContentManager.scrollEvents.ViewAuthorProfile += OnViewAuthorProfile;
            _scrollContentManager.scrollEvents.ViewUserProfile += OnViewUserProfile;
            _scrollContentManager.scrollEvents.BattleRequestAccept += OnBattleRequestAccept;
            _messageButton.SendMessageEvent += OnSendMessageEvent;

            // UpdateView passes chest data to the capsule view only when the capsule view reports
            // isInited.
            if (ccp.isValidForClanCapsule)
            {
                _capsuleView.Init(ccp.dispatcher, ccp.eventController, ccp.gameData, ccp.allEventsManager);
            }
            else
            {
                _capsuleView.gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Before Init, _user is null and nothing happens. A clan id of 0 means no clan, so the
            // tab stays idle until it is enabled again with a clan.
            if (_user == null || _user.clanId == 0)
            {
                return;
            }

            Activate();
        }

        private void OnDisable()
        {
            ClearState();
        }

        private void Activate()
        {
            _scrollContentManager.SetClanId(_user.clanId);

            // Each handler is removed before it is added, so repeated activation without a
            // ClearState in between still leaves one subscription per event.
            _clanEvents.AllEventsUpdated -= OnAllEventsUpdated;
            _clanEvents.AllEventsUpdated += OnAllEventsUpdated;

            _clanEvents.EventAdded -= OnEventAdded;
            _clanEvents.EventAdded += OnEventAdded;

            _clanEvents.EventRemoved -= OnEventRemoved;
            _clanEvents.EventRemoved += OnEventRemoved;

            _clanEvents.EventUpdated -= OnEventUpdated;
            _clanEvents.EventUpdated += OnEventUpdated;

            _clanProfiles.UsersUpdate -= OnUsersUpdate;
            _clanProfiles.UsersUpdate += OnUsersUpdate;

            _clanProfiles.GetClanProfile -= OnGetClanProfile;
            _clanProfiles.GetClanProfile += OnGetClanProfile;

            // The timer follows the same pattern: removing first keeps a single tick callback.
            Singleton<Timer>.instance.Remove(OnClanDataUpdateTimeTick);
            Singleton<Timer>.instance.AddTickTimer(OnClanDataUpdateTimeTick, USER_STATUS_UPDATE_PERIOD);

            // Fills the list from the events already held, before any new event arrives.
            OnAllEventsUpdated();

            // Cached info, if any, is shown at once, while RequestClanInfo still asks for fresh
            // data; the answer updates the header through OnGetClanProfile.
            _clanInfo = _clanProfiles.TryGetClan(_user.clanId);
            _clanProfiles.RequestClanInfo(_user.clanId);

            // update screen if succeed
            if (_clanInfo != null)
            {
                UpdateView(_clanInfo);
            }
            else // or show wait window
            {
                // The wait is cleared in OnGetClanProfile once info for the user's clan arrives.
                ShowWaitWindow();
            }
        }

        /// <summary>
        /// The null check covers a view that is disabled before Init ran. Both services are set
        /// together in Init, so checking one is enough.
        /// </summary>
        public override void ClearState()
        {
            base.ClearState();

            if (_clanProfiles != null)
            {
                _clanProfiles.GetClanProfile -= OnGetClanProfile;
                _clanProfiles.UsersUpdate -= OnUsersUpdate;
                _clanEvents.AllEventsUpdated -= OnAllEventsUpdated;
                _clanEvents.EventAdded -= OnEventAdded;
                _clanEvents.EventRemoved -= OnEventRemoved;
                _clanEvents.EventUpdated -= OnEventUpdated;

                Singleton<Timer>.instance.Remove(OnClanDataUpdateTimeTick);
            }
        }

        /// <summary>
        /// While the tab is active and the clan id is nonzero, a full clan info request is sent if
        /// the cached clan is missing, its chestInfo is null, or the chest is active. Otherwise
        /// only the users' status is refreshed. Example: a cached clan with chestInfo.active false
        /// leads to UpdateUsersStatus alone.
        /// </summary>
        private void OnClanDataUpdateTimeTick()
        {
            if (_user.clanId != 0)
            {
                var ci = _clanProfiles.TryGetClan(_user.clanId);
                if (ci == null || ci.chestInfo == null || ci.chestInfo.active)
                {
                    _clanProfiles.RequestClanInfo(_user.clanId);
                }
                else
                {
                    _clanProfiles.UpdateUsersStatus();
                }
            }
        }

        private void OnEventUpdated(ClanEvent clanEvent)
        {
            _scrollContentManager.UpdateOne(clanEvent);
        }

        private void OnEventRemoved(long id)
        {
            _scrollContentManager.RemoveOne(id);
        }

        /// <summary>
        /// Visibility is recomputed from the count of the store's allEvents before the new item is
        /// added to the list.
        /// </summary>
        private void OnEventAdded(ClanEvent clanEvent)
        {
            UpdateScrollVisibility();
            _scrollContentManager.AddOne(clanEvent);
        }

        private void OnAllEventsUpdated()
        {
            UpdateScrollVisibility();
            _scrollContentManager.UpdateAll(_clanEvents.allEvents);
        }

        /// <summary>
        /// With zero events the list is hidden and the empty placeholder shown; with one or more
        /// events it is the other way round.
        /// </summary>
        private void UpdateScrollVisibility()
        {
            var isEmpty = _clanEvents.allEvents.Count == 0;
            _scrollContentManager.gameObject.SetActive(!isEmpty);
            _emptyView.SetActive(isEmpty);
        }

        /// <summary>
        /// UsedImplicitly marks a method that is called from outside code, such as a UI button set
        /// up in the inspector.
        /// </summary>
        [UsedImplicitly]
        public void OnClickInfo()
        {
            ShowClanProfileEvent.Fire(_user.clanId);
        }

        [UsedImplicitly]
        public void OnClickBattleRequest()
        {
            // Sends the battle request command first, then opens an info window whose cancel
            // callback sends the matching cancel command.
            _dispatcher.SendCommand(ClanRequestUtils.BattleRequest());
            Singleton<WinManager>.instance.ShowWindow(new ClanBattleRequestInfo(OnCancelBattleRequest));
        }

        private void OnCancelBattleRequest()
        {
            _dispatcher.SendCommand(ClanRequestUtils.BattleCancel());
        }

        /// <summary>
        /// Profile answers for other clans are ignored. Only the user's own clan updates the header
        /// and clears the wait.
        /// </summary>
        private void OnGetClanProfile(ClanInfo clanInfo)
        {
            if (clanInfo.id == _user.clanId)
            {
                UpdateView(clanInfo);
                ClearWaitCallback();
            }
        }

        /// <summary>
        /// Refreshes only the online count, not the title, tag or icon.
        /// </summary>
        private void OnUsersUpdate(ClanInfo clanInfo)
        {
            if (_user.clanId == clanInfo.id)
            {
                UpdateOnlineLabel(clanInfo);
            }
        }

        /// <summary>
        /// Stores the info as the last shown clan, then refreshes every header field and, if the
        /// capsule view is initialised, the chest data.
        /// </summary>
        private void UpdateView(ClanInfo ci)
        {
            _clanInfo = ci;

            _clanTitle.text = _clanInfo.options.title;
            _clanTag.text = _clanInfo.GetTagViewStr();
            _clanIcon.SetId(_clanInfo.options.icon);
            UpdateOnlineLabel(ci);

            if (_capsuleView.isInited)
            {
                _capsuleView.SetData(ci.chestInfo);
            }
        }

        private void UpdateOnlineLabel(ClanInfo ci)
        {
            // Example: 3 online users and a users array of length 10 give the localized progress
            // string for 3 of 10.
            _onlineLabel.text = LocalizationHelper.GetProgressString(ci.onlineUsers, ci.users.Length);
        }

        // Events
        private void OnBattleRequestAccept(CSItem csItem)
        {
            // Only items whose event data is a battle request produce a join command with that
            // event's id. Anything else is logged as an error and sends nothing.
            if (csItem.eventData != null && csItem.eventData.type == ClanEventType.battle_request)
            {
                _dispatcher.SendCommand(ClanRequestUtils.BattleJoin(csItem.eventData.id));
            }
            else
            {
                Log.Error("[ClanChatTabView] OnBattleRequestAccept() invalid data");
            }
        }

        private void OnViewUserProfile(CSItem csItem)
        {
            // The profile is requested only when the event data exists and reports a valid user.
            if (csItem.eventData != null && csItem.eventData.isUserValid)
            {
                ShowPlayerProfileEvent.Fire(csItem.eventData.user.id);
            }
            else
            {
                Log.Error("[ClanChatTabView] OnViewUserProfile() invalid data");
            }
        }

        private void OnViewAuthorProfile(CSItem csItem)
        {
            // Same as the user case, but checks for a valid author and uses the author's id.
            if (csItem.eventData != null && csItem.eventData.isAuthorValid)
            {
                ShowPlayerProfileEvent.Fire(csItem.eventData.author.id);
            }
            else
            {
                Log.Error("[ClanChatTabView] OnViewAuthorProfile() invalid data");
            }
        }

        private void OnJoinReject(CSItem csItem)
        {
            // Reject and accept both send the id of the event's user, and they check only that the
            // event data is not null.
            if (csItem.eventData != null)
            {
                _dispatcher.SendCommand(ClanRequestUtils.Reject(csItem.eventData.user.id));
            }
            else
            {
                Log.Error("[ClanChatTabView] OnJoinReject() invalid data");
            }
        }

        private void OnJoinAccept(CSItem csItem)
        {
            if (csItem.eventData != null)
            {
                _dispatcher.SendCommand(ClanRequestUtils.Accept(csItem.eventData.user.id));
            }
            else
            {
                Log.Error("[ClanChatTabView] OnJoinAccept() invalid data");
            }
        }

        /// <summary>
        /// The message text is forwarded unchanged into a user message command.
        /// </summary>
        private void OnSendMessageEvent(string message)
        {
            _dispatcher.SendCommand(ClanRequestUtils.UserMessage(message));
        }
    }
}
