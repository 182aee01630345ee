/*
 * Immutable per-player change record: the player id and new money value are always set, while mana
 * and current bet are nullable so a change can leave either of them out.
 */
namespace CasualPoker.Model.Battle.Impact
{
	public class PlayerStateImpact
    {
        public int id { get; private set; }
        public int moneyValue { get; private set; }
        public int? manaValue { get; private set; }
        public int? currentBet { get; private set; }

        public PlayerStateImpact(int id, int moneyValue, int? manaValue, int? currentBet)
        {
            this.id = id;
            this.manaValue = manaValue;
            this.moneyValue = moneyValue;
            this.currentBet = currentBet;
        }
    }
}
