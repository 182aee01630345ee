/*
 * Parses a social conflict reply holding two player records, "current" and "another". Each side is
 * assembled the same way from its own sub-object: profile screen data, a hero list built by
 * ParseHeroes, and the experience value nested under user.exp.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Social;
using TinyJSON;

namespace CasualPoker.Dto.Response.Social {
    public class SocialConflictResponseDto : SocialBaseResponseDto {
        public ConflictPlayerData current;
        public ConflictPlayerData another;

        public SocialConflictResponseDto(Variant json) : base(CommandType.EClientCommand.ClientSocialConflict, json) {

            current = new ConflictPlayerData(json.ParseProfileScreenData("current"),
                                             ParseHeroes(json["current"]["heroes"] as ProxyArray),
                                             json["current"]["user"]["exp"]);
            another = new ConflictPlayerData(json.ParseProfileScreenData("another"),
                                             ParseHeroes(json["another"]["heroes"] as ProxyArray),
                                             json["another"]["user"]["exp"]);
        }

        /// <summary>
        /// Reads heroId with AsInt and abilitiesOpenedCounter by implicit conversion. The heroes
        /// array must be present, since its Count is read directly.
        /// </summary>
        private ConflictPlayerHero[] ParseHeroes(ProxyArray array) {
            var result = new ConflictPlayerHero[array.Count];
            for (int i = 0; i < array.Count; i++) {
                result[i] = new ConflictPlayerHero(array[i]["heroId"].AsInt(), array[i]["abilitiesOpenedCounter"]);
            }
            return result;
        }
    }
}
