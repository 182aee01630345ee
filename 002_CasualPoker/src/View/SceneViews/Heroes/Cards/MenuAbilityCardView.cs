/*
 * Wraps an AbilityCardView for menus, adding info, update and use button events and a "new"
 * marker. The card view is created lazily under a placeholder the first time it is read. The new
 * marker shows only when the current view mode allows it and the viewed-cards store still reports
 * the ability as new. The card listens for changes to that store while it is enabled.
 */
using System;
using CasualPoker.Model.Ability;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Cards
{
	public class MenuAbilityCardView : MonoBehaviour
	{
		#region Events
		public event Action OnInfoClicked;
		public event Action OnUpdateClicked;
		public event Action OnUseClicked;
		#endregion

		[Header("Progress settings")]
		[Space(5)]
		[SerializeField]
		protected Transform _cardViewPlaceholder;
		[SerializeField]
		protected AbilityCardView _cardViewPrefab;

		[SerializeField]
		protected GameObject _newMarker;
		/// <summary>
		/// This flag is set by the view modes; the marker also needs the store's "new" check to
		/// pass.
		/// </summary>
		private bool _isNewMarkerCanBeVisible;

		public bool isInHand { get; set; }
		private AbilityCardView _cardView;
		public AbilityCardView cardView
		{
			get
			{
				// Created on first access and reused; every member of this class reaches the card
				// through this property.
				if (_cardView == null)
				{
					_cardView = GameObjectUtils.AddChildSimple<AbilityCardView>(_cardViewPlaceholder, _cardViewPrefab, true, true);
				}

				return _cardView;
			}
		}

		[UsedImplicitly]
		public void OnInfoClickHandler()
		{
			ActionExtension.Fire(OnInfoClicked);
		}

		[UsedImplicitly]
		public void OnUpdateHandler()
		{
			ActionExtension.Fire(OnUpdateClicked);
		}

		[UsedImplicitly]
		public void OnUseClickHandler()
		{
			ActionExtension.Fire(OnUseClicked);
		}

		public virtual void SetData(AbilityData data, bool isOpened)
		{
			// Not opened means locked, and passing the NULL price makes the card show the
			// ability's own use price.
			cardView.SetData(data, !isOpened, AbilityUsePrice.NULL);
			ShowRarity(true);
			// The marker may show only for opened abilities.
			SetNewMarkerVisibility(isOpened);
		}

		public void SetLockElementsAlpha(float value)
		{
			cardView.SetLockElementsAlpha(value);
		}

		/// <summary>
		/// The view modes call ShowRarity, which reads cardView.data, so SetData must have run
		/// first.
		/// </summary>
		public void EnableLockedView(bool showRarity = true)
		{
			ShowRarity(showRarity);
			cardView.SetLockedView();
			SetNewMarkerVisibility(false);
		}

		public void EnableSimplifiedView(bool showRarity = true)
		{
			ShowRarity(showRarity);
			cardView.SetSimplifiedView();
			SetNewMarkerVisibility(false);
		}

		/// <summary>
		/// Unlike the other modes, this leaves the card's lock state and shader as they are.
		/// </summary>
		public void EnableDetailedView()
		{
			ShowRarity(false);
			SetNewMarkerVisibility(false);
		}

		#region EventHandlers
		private void OnEnable()
		{
			// Subscribing only while enabled means an inactive card does not react to changes in
			// the viewed-cards store.
			CookieViewedCards.Changed += OnCardViewedHandler;
		}

		private void OnDisable()
		{
			CookieViewedCards.Changed -= OnCardViewedHandler;
		}

		private void OnCardViewedHandler(string cardName)
		{
			// Changes for other cards are ignored; only this card's ability id refreshes the
			// marker.
			if (cardView.data != null && cardView.data.id == cardName)
			{
				UpdateNewMarker();
			}
		}
		#endregion

		private void ShowRarity(bool value)
		{
			// Passing null to the rarity sprites hides the rarity display.
			cardView.raritySprites.Set(value ? cardView.data.rarity : (ERarity?)null);
		}

		private void SetNewMarkerVisibility(bool value)
		{
			_isNewMarkerCanBeVisible = value;
			UpdateNewMarker();
		}

		private void UpdateNewMarker()
		{
			bool value = false;
			if (_isNewMarkerCanBeVisible)
			{
				value = cardView.data != null && CookieViewedCards.CheckAbilityIsNew(cardView.data.id);
			}

			_newMarker.SetActive(value);
		}
	}
}
