/*
 * Creates 10 level elements in the grid and lights the first N of them. With blinking requested,
 * the element at index value - 1 also blinks. For example, value 3 lights indices 0 to 2 and
 * blinks index 2. Value 0 blinks nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Clans.ClanCapsule {
	public class ClanCapsuleLevelBar : MonoBehaviour {
		[SerializeField]
		protected ClanCapsuleLevelElement _elementPrefab;
		[SerializeField]
		protected UIGrid _grid;

		private List<ClanCapsuleLevelElement> _levels;

		public void Init() {
			_levels = NGUIUtilsCGFDependent.AddChildren(
				_grid, _elementPrefab, 10
			);
			SetLevel(0, false);
		}

		public void SetLevel(int value, bool blinkLastLevel) {
			for (int i = 0; i < _levels.Count; i++) {
				_levels[i].SetActive(i < value);
				if (blinkLastLevel && i == value - 1) {
					_levels[i].Blink();
				}
			}
		}
	}
}
