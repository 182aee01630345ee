/*
 * Hand row with four slots, two of them normal. The primary hand numbers its slots from 0 and
 * registers all of them, while the secondary hand numbers from 2 and registers none until its
 * owner asks.
 */
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public class HandView : CardsGrid
	{
		protected override int maxCardsCount {
			get { return 4; }
		}

		protected override int normalCardsCount {
			get { return 2; }
		}

		public void InitAsPrimaryHand(CardKeeper keeper, CardAnimationHelper animHelper, ECardPlace place) {
			Init(keeper, animHelper, place, 0);
			RegisterAllCards();
		}

		public void InitAsSecondaryHand(CardKeeper keeper, CardAnimationHelper animHelper, ECardPlace place) {
			Init(keeper, animHelper, place, normalCardsCount);
		}
	}
}
