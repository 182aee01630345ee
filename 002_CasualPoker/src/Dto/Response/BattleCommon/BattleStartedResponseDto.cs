/*
 * Reads a started battle: its id, its internal numeric id and the opponent's data. The opponent is
 * the first entry of "players" whose id differs from the local user's. If there is none,
 * opponentData is null. A parse error is logged as a warning and also leaves it null, while the
 * battle ids remain set.
 */
using System;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class BattleStartedResponseDto : ResponseDto
    {
        public readonly string battleId;
        public readonly int idInternal;
        public readonly FoundPlayerData opponentData;

        public BattleStartedResponseDto(Variant data, IParseContext pc) : base(CommandType.EClientCommand
            .GameStartSuccessfull)
        {
            this.battleId = (string) data["id"];
            this.idInternal = CommonParseUtils.AsInt(data["idInternal"]);

            try
            {
                this.opponentData = FindAndParseOpponent(data["players"] as ProxyArray, pc.userID);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning(e.Message);
                this.opponentData = null;
            }
        }

        private static FoundPlayerData FindAndParseOpponent(ProxyArray jsonArr, int userId)
        {
            foreach (Variant playerVariant in jsonArr)
            {
                int id = playerVariant["id"];
                // Comparing ids skips the local user: with userId 5 and players 5 and 8, player 8
                // is returned.
                if (id != userId)
                {
                    int heroId = playerVariant["hero"]["id"].AsInt();
                    return new FoundPlayerData(playerVariant["id"].AsInt(), heroId, playerVariant["name"]);
                }
            }

            return null;
        }
    }
}
