/*
 * Base class for confirmation strategies that show choosable cards. Subclasses fill showCardsInfo
 * to say which cards appear where, and supply the label text. ChooseCardsView reads both to build
 * decorators and sends each decorator click to OnDecoratorClick. FinishShowing is overridden to do
 * nothing.
 */
namespace CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy
{
    public abstract class BaseConfirmViewCardsStrategy : BaseConfirmViewStrategy
    {
        public ChooseCardsInfo showCardsInfo
        {
            get;
            private set;
        }

        protected BaseConfirmViewCardsStrategy()
        {
            showCardsInfo = new ChooseCardsInfo();
        }

        public override void FinishShowing(ChooseCardsView view)
        {
        }

        /// <summary>
        /// The same text is passed to every decorator as its choose label.
        /// </summary>
        public abstract string chooseLabel
        {
            get;
        }

        public abstract void OnDecoratorClick(ChooseCardsView view, ChooseCardDecorator decorator);
    }
}
