/*
 * Turns an integer amount into stacks of chips on a grid. SetValue clears the grid, breaks the
 * amount into denominations from largest to smallest, and creates one column per four chips. Each
 * column gets its slice and is shown with or without animation. The created columns are kept so
 * that HideValue can play their hide animation later.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Object = UnityEngine.Object;


namespace CasualPoker.View.SceneViews.Battle.Money
{
    public class CoinsContainer : MonoBehaviour
    {
        private const int COINS_COUNT_PER_COLUMN = 4;
        /// <summary>
        /// Matches CHIPS_VIEWS index for index. Both are ordered from largest to smallest, which
        /// the greedy split in GetCoinsToShow relies on.
        /// </summary>
        private static readonly int[] CHIPS_VALUES = { 1000, 500, 100, 50 };
        private static readonly CoinView.EValue[] CHIPS_VIEWS = { CoinView.EValue.Thousand, CoinView.EValue.FiveHundred, CoinView.EValue.Hundred, CoinView.EValue.Fifty };
       
        [SerializeField] protected UIGrid columnsGrid;
        [SerializeField] protected CoinsColumn columnPrefab;
        private List<CoinsColumn> _columns;


        public void SetValue(int value, bool isAnimationEnabled = true)
        {
            Reset();
            List<CoinView.EValue> valuesToShow = GetCoinsToShow(value);
            SetUpColumns(valuesToShow, isAnimationEnabled);
        }

        /// <summary>
        /// _columns is assigned only by Reset and SetUpColumns, so one of them must have run before
        /// this.
        /// </summary>
        public void HideValue()
        {
            foreach (var column in _columns)
            {
                column.Hide();
            }
        }

        public void Reset()
        {
            _columns = new List<CoinsColumn>();
            GameObjectUtils.ClearChildren(columnsGrid.gameObject);
        }

        /// <summary>
        /// Greedy split: 1650 yields Thousand, FiveHundred, Hundred, Fifty. A remainder under 50 is
        /// dropped, so 1670 gives the same four chips, and zero or a negative amount gives an empty
        /// list.
        /// </summary>
        private List<CoinView.EValue> GetCoinsToShow(int value)
        {
            List<CoinView.EValue> resultCoinsList = new List<CoinView.EValue>();
            for (int i = 0; i < CHIPS_VALUES.Length; i++)
            {
                while (value >= CHIPS_VALUES[i])
                {
                    value -= CHIPS_VALUES[i];
                    resultCoinsList.Add(CHIPS_VIEWS[i]);
                }
            }
            return resultCoinsList;
        }

        private void SetUpColumns(List<CoinView.EValue> valuesToShow, bool isAnimationEnabled = true)
        {
            _columns = new List<CoinsColumn>();

            // Rounds up so that a partial column still appears: nine chips give three columns of
            // 4, 4 and 1. An empty list gives no columns.
            int columnsCount = Mathf.CeilToInt(valuesToShow.Count / (float)COINS_COUNT_PER_COLUMN);
            int startIndex = 0;
            for (int i = 0; i < columnsCount; i++)
            {
                CoinsColumn column = GameObjectUtils.AddChildSimple<CoinsColumn>(columnsGrid.transform, columnPrefab);
                int endIndex = startIndex + COINS_COUNT_PER_COLUMN;
                if (isAnimationEnabled)
                {
                    // The last slice is shortened to what remains. With nine chips the third
                    // column starts at 8 and its end, 12, passes the count, so it takes 9 - 8 = 1
                    // chip.
                    column.ShowCoins(new List<CoinView.EValue>(valuesToShow.GetRange(startIndex, endIndex >= valuesToShow.Count ? valuesToShow.Count - startIndex : COINS_COUNT_PER_COLUMN)));
                }
                else
                {
                    column.ShowCoinsWithoutAnimation(new List<CoinView.EValue>(valuesToShow.GetRange(startIndex, endIndex >= valuesToShow.Count ? valuesToShow.Count - startIndex : COINS_COUNT_PER_COLUMN)));
                }
                startIndex = endIndex;
                _columns.Add(column);
            }
            // Lays out the grid once, after all the columns have been added.
            columnsGrid.Reposition();
        }
    }
}
