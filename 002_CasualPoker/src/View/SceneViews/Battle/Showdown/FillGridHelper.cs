/*
 * Routes the cards of a finished round into a layout's grids through a callback supplied by the
 * caller. Rival cards go to the top, user cards to the bottom and board cards to the middle. A
 * hand that parses into two hands is split across a pair of grids instead of going to the single
 * grid.
 */
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.ChooseCards;

namespace CasualPoker.View.SceneViews.Battle.Showdown
{
    public static class FillGridHelper
    {
        public delegate void FillGrid(UIGrid grid, ECardPlace place, AdvancedCard[] cards);

        private static HandsCardsData _hands;

        public static void Fill(SelectCardPositions scp, RoundWinnerData data, FillGrid fillCallback)
        {
            FillHand(scp.topCardsGrid, scp.topHandGrids, data.rivalCardInfo.hand, ECardPlace.Opponent, fillCallback);
            FillHand(scp.bottomSimpleCardsGrid, scp.bottomHandGrids, data.userCardInfo.hand, ECardPlace.User, fillCallback);
            fillCallback(scp.middleCardsGrid, ECardPlace.Board, data.data.boardCards);
        }

        private static void FillHand(UIGrid simpleGrid, UIGrid[] pairGrids, AdvancedCard[] cards, ECardPlace place, FillGrid fillCallback)
        {
            // One parse object is created on first use and reused by every call, so its hands are
            // turned into arrays before the next parse.
            if(_hands == null)
                _hands = new HandsCardsData();
            _hands.ParseHands(cards);

            if (_hands.hasSecondHand)
            {
                fillCallback(pairGrids[0], place, _hands.firstHand.ToArray());
                fillCallback(pairGrids[1], place, _hands.secondHand.ToArray());
            }
            else
            {
                fillCallback(simpleGrid, place, cards);
            }
        }
    }
}
