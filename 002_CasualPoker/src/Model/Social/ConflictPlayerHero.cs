/*
 * Pairs a hero id with how many of its abilities are unlocked. The constructor's abilitiesCount
 * fills unlockedAbilitiesCount.
 */
namespace CasualPoker.Model.Social
{
    public class ConflictPlayerHero
    {
        public readonly int heroId;
        public readonly int unlockedAbilitiesCount;

        public ConflictPlayerHero(int heroId, int abilitiesCount)
        {
            this.heroId = heroId;
            unlockedAbilitiesCount = abilitiesCount;
        }
    }
}
