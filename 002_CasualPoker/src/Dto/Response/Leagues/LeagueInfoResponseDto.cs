/*
 * Builds a LeagueUserInfo for the UserLeagueInfo command. It fills the current league id, the time
 * to the end as a TimeMark from "timeRemain", the started list id, and the best place per league
 * taken from "leaguesStats".
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Leagues;
using static CasualPoker.Model.CommandType;
using TinyJSON;
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace CasualPoker.Dto.Response.Leagues
{
  public class LeagueInfoResponseDto : ResponseDto
  {
    public readonly LeagueUserInfo info;

    public LeagueInfoResponseDto(Variant json) : base(EClientCommand.UserLeagueInfo)
    {
      info = new LeagueUserInfo();
      info.league = (int)json["idLeague"];
      info.timeToEnd = new TimeMark(json["timeRemain"].AsInt());

      info.leagueListId = (int)json["idLeagueStarted"];
      info.bestPlaces = new LeagueBestPlace(ParseBestPlaces(json as ProxyObject));
    }

    private static Dictionary<int, int> ParseBestPlaces(ProxyObject json)
    {
      Dictionary<int, int> result = new Dictionary<int, int>();
      // On an exception the error is logged and the entries added so far are kept: if the third
      // entry repeats an id, Add throws and the first two remain.
      try
      {
        // When "leaguesStats" is missing or not an array, the result stays an empty dictionary.
        if (json.GetSave("leaguesStats") is ProxyArray arr)
        {
          foreach (Variant varArr in arr)
          {
            // The key is the league id and the value is the best place reached in it.
            result.Add(varArr["id"], varArr["placeBest"]);
          }
        }
      }
      catch (Exception e)
      {
        Debug.LogException(e);
      }
      return result;
    }
  }
}
