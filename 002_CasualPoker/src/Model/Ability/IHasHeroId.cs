/*
 * Marks types that expose an int hero id.
 */
namespace CasualPoker.Model.Ability
{
    public interface IHasHeroId
    {
        int heroId { get; }
    }
}
