/*
 * Builds a leaderboard page from the ratings reply. The "type" string decides how each entry of
 * "list" is parsed. Global and country entries become plain LeaguePlayerData, while friends
 * entries are wrapped in FriendPlayerData together with a status parsed from their nested "user"
 * object.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Ratings;
using TinyJSON;

namespace CasualPoker.Dto.Response.Ratings {
    public class GetRatingsResponseDto : ResponseDto {
        public readonly LeaguePlayerData[] players;
        public readonly RatingsType ratingsType;

        public GetRatingsResponseDto(Variant json) : base(CommandType.EClientCommand.Ratings) {
            var jList = json["list"] as ProxyArray;
            // RatingsType.Unknown is passed as the fallback value. Unknown, like any type without
            // a case below, leaves players null.
            ratingsType = EnumUtils.GetValueByLowerCaseString<RatingsType>(json["type"].ToString(), RatingsType.Unknown);
            switch (ratingsType) {
                case RatingsType.Global:
                case RatingsType.Country:
                    players = new LeaguePlayerData[jList.Count];
                    for (var i = 0; i < jList.Count; i++) {
                        players[i] = (jList[i] as ProxyObject).ParseLeaguePlayerData();
                    }
                    break;

                case RatingsType.Friends:
                    players = new LeaguePlayerData[jList.Count];
                    for (var i = 0; i < jList.Count; i++) {
                        var jPlayerStatus = jList[i]["user"] as ProxyObject;
                        var shortPlayerData = (jList[i] as ProxyObject).ParseLeaguePlayerData();
                        players[i] = new FriendPlayerData(shortPlayerData, BasicParseUtils.TryParsePlayerStatus(jPlayerStatus));
                    }
                    break;
            }
        }
    }
}
