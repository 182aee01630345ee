/*
 * Tracks the user's league state from server responses: league info, the lobby player list and
 * full league lists. The constructor registers three handlers with the dispatcher, and the Request
 * methods send the matching server commands. Each info response sets a timer for the league's end.
 * When the league ends, has already ended, or its list id changes, a finish-result request is
 * sent, at most once per league list id. Dispose cancels the pending timer.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Leagues;
using CasualPoker.Model;
using CasualPoker.Model.Ratings;
using CasualPoker.Model.Leagues;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Leagues {
    public class LeaguesController : ILeaguesController, IDisposable {
        private readonly ICommandDispatcher _dispatcher;
        /// <summary>
        /// League list ids for which a finish-result request was already sent. The set is never
        /// cleared, so each id is sent at most once per controller.
        /// </summary>
        private readonly HashSet<int> _sentLeagueListIds;
        
        public LeaguesController(ICommandDispatcher cd) {
            _sentLeagueListIds = new HashSet<int>();
            _dispatcher = cd;
            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserLeagueInfo, HandleInfo);
            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserLeagueLobby, HandleLobby);
            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserLeagueUsers, HandleUsers);
        }

        public event Action UserInfoChanged;
        public event Action LobbyListChanged;
        public event Action<int, LeaguePlayerData[]> LeagueListReceived;
        
        public LeagueUserInfo leagueUserInfo { get; private set; }
        public LeaguePlayerData[] lobbyList { get; private set; }

        public void Dispose() {
            Singleton<Timer>.instance.Remove(OnLeagueTimerFinished);
        }

        public void RequestLeagueList(int leagueListId) {
            var req = new GenericRequestDto(CommandType.EServerCommand.UserLeagueUsers);
            req.SetParam("idLeagueStarted", leagueListId);
            _dispatcher.SendCommand(req);
        }

        public void RequestInfoAndLobby() {
            _dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.UserLeagueInfo));
            _dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.UserLeagueLobby));
        }

        private void HandleInfo(ResponseDto obj) {
            LeagueUserInfo info = (obj as LeagueInfoResponseDto).info;
            // Checked before the new info is stored, so TryToSendLeagueFinishResult still reads
            // the previous league's list id.
            if (leagueUserInfo != null && leagueUserInfo.leagueListId != info.leagueListId) {
                Debug.LogWarning("[LeagueController] leagueListId switched");
                TryToSendLeagueFinishResult(); //Seams like previous league is already finished
            }
            // Drops any timer left from earlier info, so only the current league can trigger it.
            Singleton<Timer>.instance.Remove(OnLeagueTimerFinished);
            this.leagueUserInfo = info;
            // An active end time schedules the finish request; an inactive one sends it at once
            // for the new list id.
            if (leagueUserInfo.timeToEnd.isActive) {
                Singleton<Timer>.instance.AddDelayCall(OnLeagueTimerFinished, leagueUserInfo.timeToEnd.GetTimeToFinish());
            } else {
                Debug.LogWarning($"[LeaguesController] league is already finished: {leagueUserInfo.league}");
                TryToSendLeagueFinishResult(); //Seams like previous league is already finished
            }
            ActionExtension.Fire(UserInfoChanged);
        }

        private void OnLeagueTimerFinished() {
            Debug.Log("[LeaguesController] OnLeagueTimerFinished()");
            TryToSendLeagueFinishResult();
        }

        private void TryToSendLeagueFinishResult() {
            // Example: list id 42 ending by its timer and again in a later info response sends
            // only one request.
            if (_sentLeagueListIds.Contains(leagueUserInfo.leagueListId)) {
                return;
            }

            _sentLeagueListIds.Add(leagueUserInfo.leagueListId);
            var dto = new GenericRequestDto(CommandType.EServerCommand.LeagueGetFinishResult);
            dto.SetParam("idLeagueStarted", leagueUserInfo.leagueListId);
            _dispatcher.SendCommand(dto);
        }

        private void HandleLobby(ResponseDto obj) {
            lobbyList = (obj as LeagueUsersResponseDto).users;
            ActionExtension.Fire(LobbyListChanged);
        }

        private void HandleUsers(ResponseDto obj) {
            var response = obj as LeagueUsersResponseDto;
            // A response without a list id (0) is taken to be for the user's current league.
            if (response.leagueListId == 0) {
                response.leagueListId = leagueUserInfo.leagueListId;
            }
            ActionExtension.Fire(LeagueListReceived, response.leagueListId, response.users);
        }
    }
}
