/*
 * Board row with six slots, five of them normal; Init numbers all six from position 0 and
 * registers each one with the keeper.
 */
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public class BoardView : CardsGrid
	{
		protected override int maxCardsCount {
			get { return 6; }
		}

		protected override int normalCardsCount {
			get { return 5; }
		}
		
		public void Init(CardKeeper keeper, CardAnimationHelper animHelper, ECardPlace place) {
			Init(keeper, animHelper, place, 0);
			RegisterAllCards();
		}
	}
}
