/*
 * Holds references to the grids that ChooseCardsView maps to screen positions.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ChooseCards
{
    public class SelectCardPositions : MonoBehaviour
    {
        public UIGrid bottomSimpleCardsGrid;
        public UIGrid bottomPairsCardsGrid;
        public UIGrid middleCardsGrid;
        public UIGrid topCardsGrid;

        public UIGrid[] bottomHandGrids;
        public UIGrid[] topHandGrids;
    }
}
