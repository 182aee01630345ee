/*
 * Holds one player's state in a battle: identity, hero, cash, mana, bet, cards, and game and
 * network states. The public constructor parses the two states from strings and hands them to a
 * private constructor that stores the enums. Battle events then overwrite cash, mana, bet and
 * cards through the On... and Update methods, while id, name, hero and both states stay fixed
 * after construction. Clone, Equals and ToString cover the same nine values, but not leagueId.
 */
using System.Collections.Generic;
using System.Text;
using CasualPoker.Dto.Response.Utils;

namespace CasualPoker.Model.Battle
{
    public class PlayerBattleData
    {
		public readonly int id;
		public readonly int heroId;
		public readonly string name;
        public readonly PlayerBattleState.EGameState gameState;
        public readonly PlayerBattleState.ENetworkState netState;

		/// <summary>
		/// Mutable and set from outside. Clone does not copy it and Equals and GetHashCode do not
		/// compare it, so a clone starts with leagueId 0.
		/// </summary>
		public int leagueId;

        /// <summary>
        /// Parses the network and game states with EnumUtils.GetValueByLowerCaseString, passing
        /// Online and Wait as the default values.
        /// </summary>
        public PlayerBattleData(int id, string name, int cash, int mana, int bet, int heroId, List<AdvancedCard> cards, string netStateString, string gameStateString)
            : this(id, name, cash, mana, bet, heroId, cards, EnumUtils.GetValueByLowerCaseString<PlayerBattleState.ENetworkState>(netStateString, PlayerBattleState.ENetworkState.Online), EnumUtils.GetValueByLowerCaseString<PlayerBattleState.EGameState>(gameStateString, PlayerBattleState.EGameState.Wait))
        {
        }

        PlayerBattleData(int id, string name, int cash, int mana, int bet, int heroId, List<AdvancedCard> cards, PlayerBattleState.ENetworkState netState, PlayerBattleState.EGameState gameState)
        {
            this.id = id;
            this.bet = bet;
            this.name = name;
            this.cash = cash;
            this.mana = mana;
            this.heroId = heroId;
            this.cards = cards;
            this.netState = netState;
            this.gameState = gameState;
        }

        public int mana { get; private set; }
        public int cash { get; private set; }
        public int bet { get; private set; }
        public IList<AdvancedCard> cards { get; private set; }



        /// <summary>
        /// Always stores the new cash, but a null betAmount leaves the bet unchanged; for example,
        /// (500, null) sets cash to 500 and keeps the old bet.
        /// </summary>
        public void OnBetChanged(int cashAmount, int? betAmount)
        {
            OnMoneyValueChanged(cashAmount);
            if (betAmount.HasValue)
            {
                bet = betAmount.Value;
            }
        }

        public void OnManaValueChanged(int manaValue)
        {
            mana = manaValue;
        }

        public void OnMoneyValueChanged(int moneyValue)
        {
            cash = moneyValue;
        }

        /// <summary>
        /// Zeroes only the bet; cash and mana are not touched.
        /// </summary>
        public void ResetBetAfterStageChange()
        {
            bet = 0;
        }

        /// <summary>
        /// Stores the given list itself, not a copy, so later changes to that list show through
        /// cards.
        /// </summary>
        public void UpdateCards(IList<AdvancedCard> newCards)
        {
            cards = newCards;
        }

        /// <summary>
        /// Copies cards into a new List so that adding or removing cards on the clone does not
        /// alter this instance's list; the elements are not cloned one by one.
        /// </summary>
        public PlayerBattleData Clone() => new PlayerBattleData(
                    id, name, cash, mana, bet, heroId, new List<AdvancedCard>(cards), netState, gameState
                );

        public override bool Equals(object obj)
        {
            var other = obj as PlayerBattleData;
            if (other == null)
            {
                return false;
            }

            return
                id == other.id &&
                name == other.name &&
                cash == other.cash &&
                mana == other.mana &&
				bet == other.bet &&
                heroId == other.heroId &&
                EqualHelper.AreEqual(cards, other.cards) &&
                netState == other.netState &&
                gameState == other.gameState;
        }

        public override string ToString()
        {
			StringBuilder cardsSb = new StringBuilder();
			AdvancedCardParseUtil.PrintCards(cardsSb, cards);
            return string.Format(
                "[PlayerBattleData: id={0}, bet={1}, cash={2}, mana={3}, heroId={4}, name={5}, cards={6}, gameState={7}, netState={8}]", 
                id, bet, cash, mana, heroId, name, cardsSb, gameState, netState
            );
        }

		public override int GetHashCode()
		{
			// Leaves out cards and the two states. Objects that are equal under Equals still hash
			// alike, because Equals also compares these six fields.
			return id ^ name.GetHashCode() ^ cash ^ mana ^ bet ^ heroId;
		}
	}

	/// <summary>
	/// Holds the state enums that PlayerBattleData stores.
	/// </summary>
	public class PlayerBattleState
	{
		public enum EGameState
		{
			Wait,
			Fold,
			Current,
			AllIn,
		}

		public enum ENetworkState
		{
			Online,
			Disconnect,
			Leave,
		}
	}
}
