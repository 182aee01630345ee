/*
 * Overrides the BonusParser hook to read the nested "league" object into LeagueData: the place,
 * the old and new league ids, the started list id and the progress enum. It builds a
 * LeagueFinishEvent with the bonuses; the hash parsed by the base class is not passed on.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using TinyJSON;

namespace CasualPoker.Dto.Response.Events
{
  public class LeagueFinishParser : BonusParser
  {
    protected override BonusEvent CreateEvent(ProxyObject paramsJson, int id, Resource[] bonuses, string hash)
    {
      LeagueFinishEvent.LeagueData data = new LeagueFinishEvent.LeagueData();

      ProxyObject leagueJson = paramsJson["league"] as ProxyObject;
      data.place = leagueJson["place"].AsInt();
      data.leagueId = leagueJson["idLeague"];
      data.newLeagueId = leagueJson["idLeagueNew"];
      data.leagueListId = leagueJson["idLeagueStarted"];
      // progress is parsed with AsEnum into the nested EProgress enum.
      data.progress = leagueJson["progress"].AsEnum<LeagueFinishEvent.LeagueData.EProgress>();

      return new LeagueFinishEvent(id, data, bonuses);
    }

    protected override EEventType eventType
    {
      get
      {
        return EEventType.LeagueFinish;
      }
    }
  }
}
