/*
 * League data: the user's league info and the lobby list each have their own change event. Other
 * lists are requested by id and arrive through LeagueListReceived.
 */
using CasualPoker.Model.Leagues;
using CasualPoker.Model.Ratings;
using System;

namespace CasualPoker.Logic.Controllers.Leagues
{
    public interface ILeaguesController
    {
        LeagueUserInfo leagueUserInfo { get; }
        event Action UserInfoChanged;

        LeaguePlayerData[] lobbyList { get; }
        event Action LobbyListChanged;

        event Action<int, LeaguePlayerData[]> LeagueListReceived;     //(leagueListId, list)
        void RequestLeagueList(int leagueListId);
    }
}
