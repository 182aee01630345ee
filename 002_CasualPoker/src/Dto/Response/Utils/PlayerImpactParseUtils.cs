using CasualPoker.Model.Battle.Impact;
using TinyJSON;

namespace CasualPoker.Dto.Response.Utils
{
    /// <summary>
    /// Reads the money side of a battle step: an optional "bank" and a "players" list of
    /// {"id", "cash", "mana", "bets"}, where mana and bets are optional (null means unchanged).
    /// </summary>
    public static class PlayerImpactParseUtils
    {
        private static readonly PlayerStateImpact[] EMPTY_ARR = new PlayerStateImpact[0];

        /// <summary>
        /// A missing object gives no player changes and an unchanged bank.
        /// </summary>
        public static PlayersImpact Parse(Variant data)
        {
            var json = data as ProxyObject;
            if (json == null)
            {
                return new PlayersImpact(EMPTY_ARR, null);
            }

            int? bank = json.GetOptionalValue<int>("bank");
            var playersJson = json.GetSave("players") as ProxyArray;
            if (playersJson == null)
            {
                return new PlayersImpact(EMPTY_ARR, bank);
            }

            var players = new PlayerStateImpact[playersJson.Count];
            for (int i = 0; i < players.Length; i++)
            {
                var playerJson = playersJson[i] as ProxyObject;
                players[i] = new PlayerStateImpact(
                    playerJson["id"].AsInt(),
                    playerJson["cash"].AsInt(),
                    playerJson.GetOptionalValue<int>("mana"),
                    playerJson.GetOptionalValue<int>("bets"));
            }
            return new PlayersImpact(players, bank);
        }
    }
}
