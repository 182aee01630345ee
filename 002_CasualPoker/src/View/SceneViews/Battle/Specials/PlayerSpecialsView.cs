/*
 * Keeps one pooled icon visible in a grid for each displayed special. UpdateSpecials compares the
 * new array with the current icons. Icons whose special is gone start their hide animation. When a
 * hide completes, OnHideComplete returns the icon to the pool and drops its entry. New specials
 * that have an icon take one from the pool and animate it in. A suit-removal special also plays
 * the RemoveSuitView animation. Init must be called before the other methods.
 */
using System.Collections.Generic;
using CasualPoker.Audio;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.SceneViews.Battle.ChooseCards;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Specials
{
	public class PlayerSpecialsView : MonoBehaviour
	{
		[SerializeField]
		protected SpecialsIcon _iconPrefab;
		[SerializeField]
		protected Transform _poolParent;
		[SerializeField]
		protected UIGrid _iconsGrid;

		private RemoveSuitView _removeSuitView;

		private SimpleParentPrefabPool<SpecialsIcon> _pool;
		/// <summary>
		/// Keyed by the special objects passed to UpdateSpecials. An entry stays until its icon's
		/// hide animation finishes, not when hiding starts.
		/// </summary>
		private Dictionary<PlayerSpecial, SpecialsIcon> _icons;

		public void Init(RemoveSuitView removeSuitView)
		{
			_pool = new SimpleParentPrefabPool<SpecialsIcon>(_poolParent, _iconPrefab, true);
			_pool.OnCreateObject += OnCreateIcon;
			_pool.OnFlushObject += OnFlushIcon;
			_removeSuitView = removeSuitView;
			_icons = new Dictionary<PlayerSpecial, SpecialsIcon>();
		}

		/// <summary>
		/// The flush hides icons instantly, which raises no OnHideComplete, so the dictionary is
		/// cleared here directly.
		/// </summary>
		public void ResetView()
		{
			_pool.Flush();
			_icons.Clear();
		}

		public void UpdateSpecials(PlayerSpecial[] specials)
		{
			// Hide only starts an animation, and removal waits for OnHideComplete, so the
			// dictionary is not changed while it is being enumerated.
			foreach (var icon in _icons)
			{
				if (specials.Exists(icon.Key))
				{
					continue;
				}

				CPAudioController.PlayEvent(EEventTag.BattleModificatorDisappear);
				icon.Value.Hide();
			}

			foreach (var sp in specials)
			{
				// Skips specials that already have an icon and kinds that get none.
				if (_icons.ContainsKey(sp)
				|| NoIcon(sp.special))
				{
					continue;
				}

				CheckIfSuitRemoved(sp);

				var icon = _pool.GetObject();
				icon.transform.SetParent(_iconsGrid.transform, false);
				// Asks the grid to lay out its children again now that one has been added.
				_iconsGrid.repositionNow = true;
				_icons.Add(sp, icon);
				CPAudioController.PlayEvent(EEventTag.BattleModificatorAppear);
				icon.Show(sp);
			}
		}

		private void CheckIfSuitRemoved(PlayerSpecial sp)
		{
			if (_removeSuitView != null
			&& sp.special == EPlayerSpecial.CardsSuitRemoved)
			{
				// Relies on every CardsSuitRemoved special being a SuitRemovedSpecial to read its
				// suit.
				var suitRemovedSpecial = sp as SuitRemovedSpecial;
				_removeSuitView.ShowAnimation(suitRemovedSpecial.suit);
			}
		}

		/// <summary>
		/// Runs once per pooled object when it is created, so reusing an icon does not subscribe
		/// the handler twice.
		/// </summary>
		private void OnCreateIcon(SpecialsIcon icon)
		{
			icon.Init();
			icon.OnHideComplete += OnHideComplete;
		}

		private void OnFlushIcon(SpecialsIcon icon)
		{
			icon.HideInstant();
		}

		/// <summary>
		/// Removes by icon.special, the same object the entry was added under, because Show stores
		/// it on the icon.
		/// </summary>
		private void OnHideComplete(SpecialsIcon icon)
		{
			_pool.ReturnObject(icon);
			var removed = _icons.Remove(icon.special);
			_iconsGrid.repositionNow = true;
		}

		/// <summary>
		/// Returns false for the twelve listed kinds, so only those get an icon; every other kind
		/// returns true and is skipped.
		/// </summary>
		private static bool NoIcon(EPlayerSpecial sp)
		{
			switch (sp)
			{
				case EPlayerSpecial.Domination:
				case EPlayerSpecial.AbilitiesDisableAll:
				case EPlayerSpecial.ShowdownUse1HandCard:
				case EPlayerSpecial.ShowdownComboWinRevert:
				case EPlayerSpecial.ShowdownUseAllHandCards:
				case EPlayerSpecial.ManaAddOnRoundNext:
				case EPlayerSpecial.CardsSuitRemoved:
				case EPlayerSpecial.ComboGuaranteePair1:
				case EPlayerSpecial.ComboGuaranteeThree:
				case EPlayerSpecial.SequenceRound:
				case EPlayerSpecial.ManaDecreaseIfFold:
				case EPlayerSpecial.AbilityIgnoreNext:
				return false;
			}

			return true;
		}
	}
}
