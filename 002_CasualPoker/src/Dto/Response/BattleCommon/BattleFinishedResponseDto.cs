/*
 * Parses the end-of-battle summary: the winner id, soft money, battle price and experience, plus
 * optional league results. Experience is read as a long through a helper. League data is null when
 * the league section or its user list is missing or empty, or when parsing it throws.
 */
using System;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using TinyJSON;
using UnityEngine;
using Variant = TinyJSON.Variant;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class BattleFinishedResponseDto : ResponseDto
    {
        public readonly FinishBattleData finishBattleData;

        public BattleFinishedResponseDto(Variant data) : base(CommandType.EClientCommand.GameFinish)
        {
            ProxyObject dataObj = data as ProxyObject;
            this.finishBattleData = new FinishBattleData(
                winnerId: (int) data["winnerId"],
                moneySoft: (int) data["moneySoft"],
                battlePrice: (int) data["battlePrice"],
                exp: CommonParseUtils.GetValueSave<long>(dataObj, "exp"),
                leagueData: ParseLeagueData(data as ProxyObject)
            );
        }

        private static FinishBattleData.LeagueData ParseLeagueData(ProxyObject data)
        {
            try
            {
                ProxyObject leagueObj = CommonParseUtils.GetSave(data, "leagueUsers") as ProxyObject;
                // League results are optional, so a missing section or an empty user list returns
                // null instead of throwing.
                if (leagueObj == null) return null;

                ProxyArray users = CommonParseUtils.GetSave(leagueObj, "users") as ProxyArray;
                if (users == null || users.Count == 0) return null;

                // League id, money delta and old place are read from the top-level object, not
                // from leagueUsers.
                return new FinishBattleData.LeagueData
                {
                    players = ProfileScreenParseUtil.ParseLeaguePlayerDataArr(users),
                    leagueId = (int) data["idLeague"],
                    moneyDelta = (int) data["moneyDelta"],
                    startPlace = (int) data["leaguePlaceOld"]
                };
            }
            catch (Exception e)
            {
                // The failure is logged and null is returned, so the rest of the battle summary
                // still parses.
                Debug.LogException(e);
                return null;
            }
        }
    }
}
