/*
 * History entry tagged Ability that holds an ability name and an isHero flag, both fixed at
 * construction.
 */
namespace CasualPoker.View.SceneViews.Battle.History
{
    public class HistoryAbilityData : HistoryElement
    {
        public readonly bool isHero;
        public readonly string abilityName;


        public HistoryAbilityData(bool isHero, string abilityName)
            : base(HistoryElement.HistoryElementType.Ability)
        {
            this.isHero = isHero;
            this.abilityName = abilityName;
        }
    }
}
