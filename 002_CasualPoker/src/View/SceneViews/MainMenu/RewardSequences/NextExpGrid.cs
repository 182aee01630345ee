/*
 * Shows up to three reward thresholds, two capsule kinds and an epic, sorted by the experience
 * each one needs. When the largest value exceeds 99999, only the two smallest are shown, and grid
 * cells are widened by half so the larger numbers fit. Init must run before SetData, because it
 * creates the item views and the reusable sort list.
 */
using System.Collections.Generic;
using Utils.Ngui;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class NextExpGrid : MonoBehaviour
	{
		const int MAX_ITEMS = 3;
		const int LAST_ITEM = MAX_ITEMS - 1;
		const long MAX_EXP_FOR_ALL_ELEMENTS = 99999L;




		[SerializeField]
		protected UIGrid _grid;

		[SerializeField]
		protected NextExpItem _itemPrefab;




		public void Init() {
			_items = _grid.AddChildren( _itemPrefab, MAX_ITEMS );
			_tempSortArray = new List< SortData >( MAX_ITEMS );
			for( var i = 0; i < MAX_ITEMS; i++ ) {
				_tempSortArray.Add( new SortData() );
			}
			// The cell width set in the scene, kept so it can be restored after a wide layout.
			_normalGridWidth = _grid.cellWidth;
			_wideGridWidth = _normalGridWidth * 1.5f;
		}

		public void SetData( CasualPoker.Model.RewardSequences.NextRewardsExp data ) {
			_tempSortArray[0].type = NextExpItem.EType.capsule1;
			_tempSortArray[0].exp = data.capsule1;

			_tempSortArray[1].type = NextExpItem.EType.capsule2;
			_tempSortArray[1].exp = data.capsule2;

			_tempSortArray[2].type = NextExpItem.EType.epic;
			_tempSortArray[2].exp = data.epic;

			// Sorts in ascending order, so index LAST_ITEM holds the largest value. For example,
			// 500, 120000 and 3000 sort to 500, 3000, 120000, and the last one is hidden.
			_tempSortArray.Sort( Sort );

			var allItemsCountVisible = _tempSortArray[LAST_ITEM].exp <= MAX_EXP_FOR_ALL_ELEMENTS;
			var countToShow = allItemsCountVisible
				? MAX_ITEMS
				: MAX_ITEMS - 1;
			_grid.cellWidth = allItemsCountVisible
				? _normalGridWidth
				: _wideGridWidth;

			for( var i = 0; i < MAX_ITEMS; i++ ) {
				var visible = i < countToShow;
				var item = _items[i];
				item.gameObject.SetActive( visible );
				if( visible ) {
					item.SetData( _tempSortArray[i].type, _tempSortArray[i].exp );
				}
			}

			_grid.Reposition();
		}




		static int Sort( SortData one, SortData two ) {
			return one.exp.CompareTo( two.exp );
		}




		List< NextExpItem > _items;
		List< SortData > _tempSortArray;
		float _normalGridWidth;
		float _wideGridWidth;




		class SortData
		{
			public NextExpItem.EType type;
			public long exp;
		}
	}
}
