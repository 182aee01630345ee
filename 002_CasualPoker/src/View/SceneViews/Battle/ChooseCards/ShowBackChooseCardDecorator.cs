/*
 * Flips the decorator's cards face down when it is chosen and face up when it is not. ShowCards
 * forces the deselected state, so the cards start face up.
 */
namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class ShowBackChooseCardDecorator : ChooseCardDecorator
    {
        protected override void SetChoosenStateInternal(bool choosen)
        {
            base.SetChoosenStateInternal(choosen);

            for (var i = 0; i < cardViews.Count; ++i)
            {
                if (choosen)
                {
                    cardViews[i].card.TurnToBack();
                }
                else
                {
                    cardViews[i].card.TurnToFront();
                }
            }
        }
    }
}
