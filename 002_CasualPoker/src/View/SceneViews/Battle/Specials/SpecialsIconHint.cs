/*
 * A press-and-hold tooltip for one icon. Init creates the hint under its parent and hides it. The
 * collider is on only while the icon shows a special, so NGUI press and drag messages reach it
 * only then. A press or drag-over shows the text, and a release or drag-out hides it. Init must
 * run before SetDataAndEnable.
 */
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.Common;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Specials
{
	public class SpecialsIconHint : MonoBehaviour
	{
		[SerializeField]
		protected MenuHint _hintPrefab;
		[SerializeField]
		protected Transform _hintParent;
		[SerializeField]
		protected Collider _collider;

		private MenuHint _hint;

		public void Init()
		{
			_hint = _hintParent.AddChildSimple(_hintPrefab, true, false);
			_hint.HideInstant();
		}

		public void SetDataAndEnable(EPlayerSpecial eps)
		{
			// Builds the key from the enum name, for example ET_MUTATOR_Domination.
			var locKey = string.Format("ET_MUTATOR_{0}", eps);
			_hint.SetText(Locale.GetText(locKey));
			_hint.HideInstant();
			_collider.enabled = true;
		}

		public void HideInstantAndDisable()
		{
			_hint.HideInstant();
			_collider.enabled = false;
		}
		
		private void OnPress(bool isDown)
		{
			if (isDown)
			{
				ShowHint();
			}
			else
			{
				HideHint();
			}
		}

		private void OnDragOver(GameObject draggedObj)
		{
			ShowHint();
		}

		private void OnDragOut(GameObject draggedObj)
		{
			HideHint();
		}

		/// <summary>
		/// The isShowing checks stop repeated drag-over or press messages from restarting the hint.
		/// </summary>
		private void ShowHint()
		{
			if (!_hint.isShowing)
			{
				_hint.Show();
			}
		}

		private void HideHint()
		{
			if (_hint.isShowing)
			{
				_hint.Hide();
			}
		}
	}
}
