/*
 * Immutable arena definition: id, title, buy-in cost, battle prize and whether the arena is
 * visible.
 */
namespace CasualPoker.Model.Arenas
{
	public class Arena
	{
		public readonly int id;
		public readonly string title;
		public readonly MoneyData buyIn;
		public readonly MoneyData battlePrize;
		public readonly bool visible;

		
		public Arena(int id, string title, MoneyData buyIn, MoneyData battlePrize, bool visible)
		{
			this.id = id;
			this.title = title;
			this.buyIn = buyIn;
			this.battlePrize = battlePrize;
			this.visible = visible;
		}
	}
}
