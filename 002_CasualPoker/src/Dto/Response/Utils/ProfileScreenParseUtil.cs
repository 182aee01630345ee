/*
 * Turns TinyJSON replies into ProfileScreenData for a profile and LeaguePlayerData for rating
 * lists. A profile needs the "user" object with its id and name; the hero and league blocks become
 * null when absent, the deck falls back to an empty array, and the counters default to 0. Both
 * kinds of player get their avatar and clan through BasicParseUtils.FillBasePlayer. A rating list
 * is parsed entry by entry, and a missing list gives one shared empty array.
 */
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Ratings;
using TinyJSON;

namespace CasualPoker.Dto.Response.Utils
{
    /// <summary>
    /// Reads player cards for profiles and ratings.
    /// Profile: {"user": {"id", "name", "avatarUrl", "clan", "battlesTotal", "battlesWon",
    /// "battlesWonInRow", "moneyDust", "moneySoft"}, "hero": {"id", "abilitiesOpened",
    /// "abilitiesTotal"}, "league": {"id", "place", "points"}, "maxLeagueId", "battleDeck": [ids],
    /// "bestHand": [cards], "bestCombination"}; only "user" with its id and name is required.
    /// Rating entry: {"id", "name", "place", "value", "avatarUrl", "clan"}.
    /// </summary>
    public static class ProfileScreenParseUtil
    {
        /// <summary>
        /// The same instance is returned for every missing list, so writing into it would change
        /// every such result.
        /// </summary>
        private static readonly LeaguePlayerData[] EMPTY_ARR = new LeaguePlayerData[0];
        private static readonly string[] EMPTY_DECK = new string[0];

        public static ProfileScreenData ParseProfileScreenData(this Variant json, string key)
        {
            // Takes the object under key and parses it with the overload below.
            return ParseProfileScreenData(json[key]);
        }

        public static ProfileScreenData ParseProfileScreenData(this Variant json)
        {
            // Direct casts: a root or "user" that is a value of another kind throws
            // InvalidCastException, unlike the GetSave reads used for the optional blocks.
            var root = (ProxyObject)json;
            var userJson = (ProxyObject)root["user"];

            var player = new BasePlayerData(userJson["id"].AsInt(), (string)userJson["name"]);
            // Avatar and clan are read from the user object, not from the root.
            BasicParseUtils.FillBasePlayer(player, userJson);

            // Stays null without a hero block, so a missing hero can be told apart from hero id 0.
            ProfileScreenData.HeroData heroData = null;
            var heroJson = root.GetSave("hero") as ProxyObject;
            if (heroJson != null)
            {
                heroData = new ProfileScreenData.HeroData(heroJson.GetValueSave<int>("id"),
                    heroJson.GetValueSave<int>("abilitiesOpened"), heroJson.GetValueSave<int>("abilitiesTotal"));
            }

            ProfileScreenData.LeagueData leagueData = null;
            var leagueJson = root.GetSave("league") as ProxyObject;
            if (leagueJson != null)
            {
                leagueData = new ProfileScreenData.LeagueData
                {
                    leagueId = leagueJson.GetValueSave<int>("id"),
                    place = leagueJson.GetValueSave<int>("place"),
                    points = leagueJson.GetValueSave<int>("points")
                };
            }

            var deckJson = root.GetSave("battleDeck") as ProxyArray;
            // ToArr converts each id to a string; a missing deck gives the shared EMPTY_DECK.
            string[] deck = deckJson != null ? deckJson.ToArr<string>() : EMPTY_DECK;
            Card[] bestHand = AdvancedCardParseUtil.ParseArrOfSimpleCards(root.GetSave("bestHand"));
            // A missing name reads as null, and GetValueFromDescription maps null or unknown text
            // to ECombination's zero value.
            ECombination bestCombination = root.GetValueSave<string>("bestCombination").GetValueFromDescription<ECombination>();

            // maxLeagueId comes from the root, while battle counts and money come from "user";
            // each of them defaults to 0.
            return new ProfileScreenData(player, heroData, leagueData,
                root.GetValueSave<int>("maxLeagueId"), deck, bestHand, bestCombination,
                userJson.GetValueSave<int>("battlesTotal"),
                userJson.GetValueSave<int>("battlesWon"),
                userJson.GetValueSave<int>("battlesWonInRow"),
                userJson.GetValueSave<int>("moneyDust"),
                userJson.GetValueSave<int>("moneySoft"));
        }

        /// <summary>
        /// "id" and "name" are required; place and value default to 0.
        /// </summary>
        public static LeaguePlayerData ParseLeaguePlayerData(this ProxyObject json)
        {
            // place is read as int and value as long.
            var player = new LeaguePlayerData(json["id"].AsInt(), (string)json["name"],
                json.GetValueSave<int>("place"), json.GetValueSave<long>("value"));
            BasicParseUtils.FillBasePlayer(player, json);
            return player;
        }

        /// <summary>
        /// A missing array gives an empty one.
        /// </summary>
        public static LeaguePlayerData[] ParseLeaguePlayerDataArr(ProxyArray json)
        {
            if (json == null)
            {
                return EMPTY_ARR;
            }
            var result = new LeaguePlayerData[json.Count];
            for (int i = 0; i < result.Length; i++)
            {
                // Each entry must be an object: as gives null for anything else, and the required
                // id lookup then fails.
                result[i] = ParseLeaguePlayerData(json[i] as ProxyObject);
            }
            return result;
        }
    }
}
