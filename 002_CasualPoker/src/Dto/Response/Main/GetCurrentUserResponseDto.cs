/*
 * Reads the current user's profile reply, in which most parts may be absent. Currencies are kept
 * nullable, player data is parsed only when an id is sent, and the two properties report which of
 * these the reply actually carried.
 */
using System;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Quests;
using static CasualPoker.Model.User;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class GetCurrentUserResponseDto : ResponseDto {
        public readonly int? moneySoft;
        public readonly int? moneyDust;
        public readonly PlayerData playerData;
        public readonly string activeBattleId;
        public readonly string currentLanguage;
        public readonly string socialNet;
        public readonly AdditionalData additionalData;

        public GetCurrentUserResponseDto(Variant data) : base(CommandType.EClientCommand.UserProfile) {
            var playerDataJson = data as ProxyObject;

            // Kept as int? so a currency left out of the reply stays null and is not read as zero
            // by isMoneyUpdated.
            moneySoft = playerDataJson.GetOptionalValue<int>("moneySoft");
            moneyDust = playerDataJson.GetOptionalValue<int>("moneyDust");
            // Without an "id" key, playerData stays null and isPlayerDataUpdated is false.
            if (playerDataJson.Contains("id")) {
                playerData = playerDataJson.ParsePlayer();
            }
            currentLanguage = playerDataJson.GetValueSave<string>("lang");
            activeBattleId = playerDataJson.GetValueSave<string>("gameId");
            socialNet = playerDataJson.GetValueSave<string>("socialNet");
            // These counters come straight from the Variant indexer, unlike the fields above,
            // which are read through GetValueSave.
            additionalData.battleCount = data["countGames"];
            additionalData.nameChangesCount = data["countNameChanges"];
            additionalData.clanId = data["idClan"];
            additionalData.exp = data["exp"];
            additionalData.registerSince = data["registerSince"].AsInt();
        }

        public bool isMoneyUpdated {
            get { return moneySoft != null || moneyDust != null; }
        }

        public bool isPlayerDataUpdated {
            get { return playerData != null; }
        }
    }
}
