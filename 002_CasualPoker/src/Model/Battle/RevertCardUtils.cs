/*
 * Maps a card to its reverted counterpart by swapping suits in pairs and mirroring the numeric
 * value, and returns a new Card.
 */
namespace CasualPoker.Model.Battle
{
	public static class RevertCardUtils
	{
		public static Card GetRevertedCard(Card c)
		{
			Card.ESuit rSuit = GetRevertedSuit(c.suit);
			Card.EValue rValue = GetRevertedValue(c.value);
			Card rc = new Card(rSuit, rValue);
			return rc;
		}

		private static Card.ESuit GetRevertedSuit(Card.ESuit s)
		{
			switch (s)
			{
				// Clubs and Diamonds swap, and so do Spades and Hearts; any other suit gives None.
				case Card.ESuit.Clubs: 		return Card.ESuit.Diamonds;
				case Card.ESuit.Diamonds: 	return Card.ESuit.Clubs;
				case Card.ESuit.Spades: 	return Card.ESuit.Hearts;
				case Card.ESuit.Hearts: 	return Card.ESuit.Spades;
			}

			return Card.ESuit.None;
		}

		private static Card.EValue GetRevertedValue(Card.EValue v)
		{
			if ((int)v == 0) return v;

            const int kAceDif = 7;
			int valInt = (int)v;
			int difVal = valInt - kAceDif;
			// The net effect is 14 minus the value: 3 gives difVal -4 and upDif 11. Applying it
			// twice restores the original value.
			int upDif = kAceDif - difVal;
			var rv = (Card.EValue) upDif;
			return rv;	
		}
	}
}
