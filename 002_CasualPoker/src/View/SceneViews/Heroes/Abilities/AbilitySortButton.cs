/*
 * Sort button whose label color shows whether it is selected, and which passes clicks on through
 * clickEvent. The setter recolors only on a change, and Awake applies the starting color.
 */
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public class AbilitySortButton : MonoBehaviour
	{
		[SerializeField]
		private UILabel _title;
		[SerializeField]
		private Color _selectedColor;
		[SerializeField]
		private Color _deselectedColor;
		
		private bool _selected;
		
		public event Action clickEvent;

		public bool selected
		{
			get { return _selected; }
			set
			{
				if (_selected == value) return;
				
				_selected = value;
				UpdateLabelColor();
			}
		}

		private void Awake()
		{
			UpdateLabelColor();
		}

		/// <summary>
		/// Invoked by NGUI's OnClick message, which is sent by name.
		/// </summary>
		private void OnClick()
		{
			clickEvent.Fire();
		}

		private void UpdateLabelColor()
		{
			_title.color = _selected ? _selectedColor : _deselectedColor;
		}
	}
}
