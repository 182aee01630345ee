/*
 * Gathers what a profile view needs into one object: the player, a hero's ability progress, league
 * standing, deck, best hand, and battle and currency counters. The outer fields are readonly and
 * set only by the constructor, and HeroData follows the same pattern. LeagueData differs: its
 * fields are public and mutable.
 */
using CasualPoker.Model.Battle;

namespace CasualPoker.Model
{
    // структура необходимая для отрисовки профиля по запросу сервера
    public class ProfileScreenData
    {
        public readonly BasePlayerData playerData;
        public readonly HeroData heroData;
        public readonly LeagueData leagueData;

        public readonly int maxLeagueId;

        public readonly string[] battleDeck;
        public readonly Card[] bestCombinationCards;
        public readonly ECombination bestCombination;

        public readonly int battlesTotal;
        public readonly int battlesWon;
        public readonly int battlesWonInRow;
        public readonly int moneyDust;
        public readonly int moneySoft;

        /// <summary>
        /// Three parameter names differ from their fields: ld goes to leagueData, bestHand to
        /// bestCombinationCards and combination to bestCombination. Arrays are stored by reference,
        /// so the caller's later changes to them show here.
        /// </summary>
        public ProfileScreenData(BasePlayerData playerData, HeroData heroData, LeagueData ld,
            int maxLeagueId, string[] battleDeck, Card[] bestHand, ECombination combination,
            int battlesTotal, int battlesWon, int battlesWonInRow, int moneyDust, int moneySoft)
        {
            this.playerData = playerData;
            this.heroData = heroData;
            this.leagueData = ld;

            this.maxLeagueId = maxLeagueId;
            this.battleDeck = battleDeck;
            this.bestCombinationCards = bestHand;
            this.bestCombination = combination;
            this.battlesTotal = battlesTotal;
            this.battlesWon = battlesWon;
            this.battlesWonInRow = battlesWonInRow;
            this.moneyDust = moneyDust;
            this.moneySoft = moneySoft;
        }

        /// <summary>
        /// Unlike the other nested type, this one has no constructor, so callers fill it field by
        /// field.
        /// </summary>
        public class LeagueData
        {
            public int leagueId;
            public int place;
            public int points;
        }

        public class HeroData
        {
            public readonly int id;
            public readonly int abilitiesOpened;
            public readonly int abilitiesTotal;

            public HeroData(int id, int abilitiesOpened, int abilitiesTotal)
            {
                this.id = id;
                this.abilitiesOpened = abilitiesOpened;
                this.abilitiesTotal = abilitiesTotal;
            }
        }
    }
}
