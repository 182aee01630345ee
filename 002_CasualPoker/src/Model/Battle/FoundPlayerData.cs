/*
 * Data for a found player, adding a hero id to the base id and name.
 */
namespace CasualPoker.Model.Battle {
  public class FoundPlayerData : BasePlayerData {
    public readonly int heroId;

    public FoundPlayerData(int id, int heroId, string name)
      : base(id, name) {
        this.heroId = heroId;
    }
  }
}
