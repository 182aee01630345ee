/*
 * Copies a player's id, name, and soft and dust money out of a ProfileScreenData, and pairs them
 * with a hero list and an experience value passed in separately.
 */
namespace CasualPoker.Model.Social
{
    public class ConflictPlayerData
    {
        public readonly int id;
        public readonly string playerName;
        public readonly int moneySoft;
        public readonly int moneyDust;
        public readonly long exp;
        public readonly ConflictPlayerHero[] heroes;

        public ConflictPlayerData(ProfileScreenData psd, ConflictPlayerHero[] heroes, long exp)
        {
            this.id = psd.playerData.id;
            this.playerName = psd.playerData.name;
            this.moneySoft = psd.moneySoft;
            this.moneyDust = psd.moneyDust;
            this.exp = exp;
            this.heroes = heroes;
        }

        /// <summary>
        /// Linear search returning the first hero with this id, or null if none matches. The heroes
        /// array must not be null, because foreach over null throws.
        /// </summary>
        public ConflictPlayerHero GetHero(int heroId)
        {
            foreach(var hero in this.heroes)
            {
                if(hero.heroId == heroId)
                {
                    return hero;
                }
            }
            return null;
        }
    }
}
