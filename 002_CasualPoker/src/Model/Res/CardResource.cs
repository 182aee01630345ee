/*
 * A resource of kind card that names an ability id and a hero id and carries a dust count, all
 * fixed at construction.
 */
namespace CasualPoker.Model.Res
{
    public class CardResource : Resource
    {
        public readonly string abilityId;
        public readonly int heroId;
        public readonly int dustCount;

        public CardResource(string abilityId, int heroId, int dustCount) : base(EResource.card)
        {
            this.abilityId = abilityId;
            this.heroId = heroId;
            this.dustCount = dustCount;
        }
    }
}
