/*
 * Winner of a round, identified by player id, with a prize that defaults to 0 when not given.
 */
namespace CasualPoker.Model.Battle
{
	public class RoundWinner
    {
        public int id { get; private set; }
        public int prize { get; private set; }

        public RoundWinner(int id, int prize = 0)
        {
            this.id = id;
            this.prize = prize;
        }
    }
}
