/*
 * Table of ten poker combinations, each row showing a sample hand. UpdateView marks the row whose
 * combination matches the current one and swaps in the player's actual cards, sorted from high to
 * low. Every other row keeps its sample hand. The samples are built once and shared by all
 * instances through a static cache.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Model.Battle;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Combinations
{
    public class ShowCombinationView : MonoBehaviour {
		[SerializeField]
		protected OneCombinationView _combinationViewPrefab;
		[SerializeField]
		protected UIGrid _grid;

		private List<OneCombinationView> _combinationViews;

		public void Init()
        {
			// One row is created per sample, so row i always matches sample i in UpdateView.
			_combinationViews = _grid.AddChildren(_combinationViewPrefab, GetCombinations().Length);
            // Undefined is not among the samples, so no row is selected at start and the null
            // cards are never shown.
            UpdateView(ECombination.Undefined, null);
		}

        public void UpdateView(ECombination combination, Card[] cards)
        {
			CombinationInfo[] infos = GetCombinations();
			CombinationInfo currentCombination = new CombinationInfo
			                                     	{
				                                    combination = combination,
				                                    cards = SortCardCombination(cards)
			                                     	};

            for (int i = 0; i < _combinationViews.Count; ++i)
            {
            	CombinationInfo info = infos[i];
            	bool isSelected = false;
            	if (info.combination == currentCombination.combination)
            	{
            		// Only the matching row gets the real cards and the selected marker.
            		info = currentCombination;
            		isSelected = true;
            	}
            
				_combinationViews[i].ShowCombination(info.combination, info.cards, isSelected);
            }
		}

		private static CombinationInfo[] _infos;
    	
    	private static CombinationInfo[] GetCombinations()
    	{
    		// The samples are built on first use and kept for the rest of the run.
    		if (_infos == null)
    		{
                _infos = new CombinationInfo[10];
    			_infos[0] = CreateInfo(ECombination.RoyalFlush, "AS", "KS", "QS", "JS", "TS");
    			_infos[1] = CreateInfo(ECombination.StraightFlush, "9C", "8C", "7C", "6C", "5C");
    			_infos[2] = CreateInfo(ECombination.FourKind, "3H", "3S", "3C", "3D");
    			_infos[3] = CreateInfo(ECombination.FullHouse, "9H", "9S", "9C", "5S", "5C");
    			_infos[4] = CreateInfo(ECombination.Flush, "KC", "JC", "9C", "8C", "2C");
    			_infos[5] = CreateInfo(ECombination.Straight, "5H", "4S", "3S", "2C", "AC");
    			_infos[6] = CreateInfo(ECombination.ThreeKind, "TH", "TS", "TC");
    			_infos[7] = CreateInfo(ECombination.TwoPairs, "9H", "9S", "2S", "2C");
    			_infos[8] = CreateInfo(ECombination.OnePair, "JH", "JS");
    			_infos[9] = CreateInfo(ECombination.HighCard, "KH");
    		}
    		
    		return _infos;
    	}
		
		private static CombinationInfo CreateInfo(ECombination c, params string[] cards)
		{
			CombinationInfo info = new CombinationInfo { combination = c };
			Card[] arr = Card.CreateArr(cards);
			info.cards = arr;
			return info;
		}
		private struct CombinationInfo
		{
			public ECombination combination;
			public Card[] cards;
		}
		
		#region [Sorting methods]
		private Card[] SortCardCombination(Card[] cards)
		{
			// Null arrays and single-card arrays are returned unchanged.
			if (cards == null || cards.Length < 2)
			{
				return cards;
			}
			List<Card> ls = new List<Card>(cards);
			ls.Sort(SortCards);
			return ls.ToArray();
		}
		private int SortCards(Card c1, Card c2)
		{
			// c2 is compared to c1, so higher values come first: a King and a Two sort as King,
			// then Two.
			return c2.value.CompareTo(c1.value);
		}
		#endregion [Sorting select methods]
    }
}
