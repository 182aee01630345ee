/*
 * Holds the client-side list of the user's clan events and keeps it in step with server messages.
 * It owns a ClanProfiles cache and a ClanChestStateGuard built on it. It waits for the user to
 * exist before listening to clan id changes. Each clan change clears the list, drops the user's
 * cached profile, and requests the clan profile and the full event list. The server then sends
 * whole lists, deletions, additions or updates; each edits the list and raises a matching event.
 * Added events that change clan or member data also evict the stale cached profiles.
 */
using System.Collections.Generic;
using NorleTia;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Clans;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Clans.Events;

namespace CasualPoker.Logic.Controllers.Clans {
    public class ClanEvents : IClanEvents, System.IDisposable {
        private const int MAX_SHOW_EVENTS_NUM = 50;
        /// <summary>
        /// Once an add would push the list past MAX_SHOW_EVENTS_NUM, this many entries are dropped
        /// from the front in one step rather than one per new event.
        /// </summary>
        private const int NORMAL_MAX_EVENTS_NUM = MAX_SHOW_EVENTS_NUM/2;

        private readonly UserController _userController;
        private readonly ICommandDispatcher _dispatcher;
        private readonly IClanProfiles _profiles;
        private readonly IUserProfiles _userProfiles;
        private readonly ClanChestStateGuard _chestStateGuard;

        private List<ClanEvent> _allEvents;

        public ClanEvents(UserController uc, IUserProfiles up, ICommandDispatcher cd) {
            _allEvents = new List<ClanEvent>();
            _userController = uc;
            _dispatcher = cd;
            _profiles = new ClanProfiles(cd);
            _userProfiles = up;
            _chestStateGuard = new ClanChestStateGuard(_dispatcher, _userController, _profiles);

            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.ClanEventsGetList, GetEventsHandler);

            // With no user yet, setup waits for OnUserCreated; otherwise it runs at once so the
            // first clan requests still go out.
            if (_userController.user == null) {
                _userController.OnUserCreated += OnUserCreated;
            }
            else {
                OnUserCreated();
            }
        }

        public IClanProfiles profiles { get { return _profiles; } }

        public List<ClanEvent> allEvents { get { return _allEvents; } }

        public event System.Action AllEventsUpdated;
        public event System.Action<long> EventRemoved;
        public event System.Action<ClanEvent> EventAdded;
        public event System.Action<ClanEvent> EventUpdated;

        public void Dispose() {
            _userController.OnUserCreated -= OnUserCreated;
            if (_userController.user != null) {
                _userController.user.ClanIdChanged -= UserOnClanIdChanged;
            }

            _dispatcher.commandRegistrator.UnregisterCommandHandler(CommandType.EClientCommand.ClanEventsGetList, GetEventsHandler);
            _chestStateGuard.Dispose();
        }

        private void OnUserCreated() {
            // Only the first user creation matters, so the handler removes itself; later clan
            // changes arrive through ClanIdChanged.
            _userController.OnUserCreated -= OnUserCreated;
            _userController.user.ClanIdChanged += UserOnClanIdChanged;
            UserOnClanIdChanged();
        }

        private void UserOnClanIdChanged() {
            _allEvents.Clear();
            if (_userController.user != null) {
                // The user's own cached profile is dropped because clan membership is part of it.
                _userProfiles.RemoveInfo(_userController.user.playerData.id);
                // A clan id of 0 means no clan, so nothing is requested and the list stays empty.
                if (_userController.user.clanId != 0) {
                    _profiles.RequestClanInfo(_userController.user.clanId);
                    _dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.ClanEventsGetList));
                }
            }
        }

        private void GetEventsHandler(ResponseDto responseDto) {
            ClanEventsResponseDto dto = responseDto as ClanEventsResponseDto;
            switch (dto.listType) {
                case ClanEventsResponseDto.EListType.all:
                    _allEvents.Clear();
                    _allEvents.AddRange(dto.events);
                    // Sorted by ascending id, so the lowest ids sit at the front, where the add
                    // branch trims.
                    _allEvents.Sort(SortById);
                    AllEventsUpdated.Fire();
                    break;

                case ClanEventsResponseDto.EListType.delete:
                    foreach (long removedId in dto.removedIds) {
                        int index = GetIndexById(removedId);
                        if (index >= 0) {
                            _allEvents.RemoveAt(index);
                            EventRemoved.Fire(removedId);
                        } else {
                            Log.Error("[ClanEvents] can't remove event with id: {0}", removedId);
                        }
                    }
                    break;

                case ClanEventsResponseDto.EListType.add:
                    CheckProfilesUpdate(dto.events);
                    // Example: 40 stored plus 15 new gives 55, which is above 50. The first 25 are
                    // removed and the 15 are appended, leaving 30, and listeners get one
                    // AllEventsUpdated instead of separate EventAdded calls.
                    int num = _allEvents.Count + dto.events.Length;
                    if (num > MAX_SHOW_EVENTS_NUM) {
                        _allEvents.RemoveRange(0, NORMAL_MAX_EVENTS_NUM);
                        _allEvents.AddRange(dto.events);
                        AllEventsUpdated.Fire();
                    }
                    else {
                        foreach (ClanEvent clanEvent in dto.events) {
                            _allEvents.Add(clanEvent);
                            EventAdded.Fire(clanEvent);
                        }
                    }
                    break;

                // Each update replaces an entry at its current index, so order is kept; unknown
                // ids are logged and skipped.
                case ClanEventsResponseDto.EListType.update:
                    foreach (ClanEvent clanEvent in dto.events) {
                        int index = GetIndexById(clanEvent.id);
                        if (index >= 0) {
                            _allEvents[index] = clanEvent;
                            EventUpdated.Fire(clanEvent);
                        } else {
                            Log.Error("[ClanEvents] can't update event with id: {0}", clanEvent.id);
                        }
                    }
                    break;
            }
        }

        private void CheckProfilesUpdate(ClanEvent[] events) {
            foreach (ClanEvent clanEvent in events) {
                switch (clanEvent.type) {
                    // A clan edit evicts the cached profile of the user's own clan, not of any
                    // clan named in the event.
                    case ClanEventType.clan_edit:
                        _profiles.RemoveInfo(_userController.user.clanId);
                        break;
                    case ClanEventType.join_accept:
                    // Membership changes evict the affected player's cached user profile so it is
                    // fetched fresh later.
                    case ClanEventType.user_join:
                    case ClanEventType.user_kick:
                    case ClanEventType.user_promote:
                    case ClanEventType.user_demote:
                    case ClanEventType.user_leave:
                        _userProfiles.RemoveInfo(clanEvent.user.id);
                        break;
                }
            }
        }

        /// <summary>
        /// Linear search by event id that returns -1 when the id is absent, which callers log as an
        /// error.
        /// </summary>
        private int GetIndexById(long id) {
            for (int i = 0; i < _allEvents.Count; i++) {
                if (_allEvents[i].id == id) { return i; }
            }
            return -1;
        }

        private static int SortById(ClanEvent e1, ClanEvent e2) {
            return e1.id.CompareTo(e2.id);
        }
    }
}
