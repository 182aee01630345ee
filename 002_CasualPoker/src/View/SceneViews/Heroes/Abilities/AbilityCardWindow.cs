/*
 * Window that shows one ability card enlarged with its title, rarity, apply type and description.
 * In the detailed view it also shows buttons to use or buy the card. For detailed views, onShow
 * creates an UnlockAnimation and refreshes the window on money changes; OnClearState undoes both.
 * Buying starts the unlock animation, which waits for two things in either order: the server's
 * updated hero data and the animator's shown event. When both have arrived, it refreshes the
 * window and plays the return trigger. Input and back-button closing are blocked until then.
 */
using System;
using CasualPoker.Audio;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.AnimFX;
using CasualPoker.View.SceneViews.Heroes.Cards;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.Windows;
using NorleTia.Utils;
using NorleTia.WinSystem;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public class AbilityCardWindow : BaseAbilityCardWindow, IHasHeroId
	{
		private const float CARD_VIEW_SCALE = 1.4f;
		
		[SerializeField]
		protected MenuAbilityCardView cardViewPrefab;
		
		[SerializeField]
		protected GameObject cardViewParent;
		
		[SerializeField]
		protected RaritySprites _raritySprites;
		
		[Header("Hand management")]
		[SerializeField]
		protected UIButton useButton;
		[SerializeField]
		protected UIButton openButton;
		[SerializeField]
		protected ResourceComponent openPrice;
		
		[Space]
		[SerializeField]
		protected AnimFXRoot _animFX;

		private MenuAbilityCardView _cardView;
		private AbilityCardWindowInfo _cardInfo;
		
		private UnlockAnimation _unlockAnimation;
		
		public event Action OnCardAnimationComplete;
		
		protected override void Init()
		{
			base.Init();
			
			// ValidateNestedPrefabs creates the card view only when it is missing, so calling it
			// both here and in onShow still yields one copy.
			ValidateNestedPrefabs();
		}

		[UsedImplicitly]
		public void OnUse()
		{
			if (isInputBlocked)
				return;
			
			// Passes false as the callback's second argument, then closes the window.
			_cardInfo.CallUseCallback();
			Close();
		}

		[UsedImplicitly]
		public override void TryClose()
		{
			base.TryClose();
		}

		[UsedImplicitly]
		public void OnClickBuyAbility()
		{
			if (isInputBlocked)
				return;
			
			// TryToBuy returns false for an opened card or when payment fails; the animation
			// starts only on success.
			var canBuy = _cardInfo.TryToBuy();
			if (canBuy)
			{
				_unlockAnimation.Start();
			}
		}
		
		protected override EWindowType pokerWindowType { get { return EWindowType.AbilityCardInfo; } }
		
		protected override EEventTag openSoundEvent { get { return EEventTag.AbilityInfoWindow; } }
		
		public override bool canBeClosedWithBackButton
		{
			get
			{
				// Closing with the back button must wait for the unlock animation and for the
				// effect root to return to its default state.
				return !isInputBlocked && _animFX.isDefaultState;
			}
		}
		
		private bool isInputBlocked { get { return _unlockAnimation != null && _unlockAnimation.isInProgress; } }
		
		protected override void onShow(BaseWindowInfo info)
		{
			_cardInfo = info as AbilityCardWindowInfo;
			
			CookieViewedCards.View(_cardInfo.data.id);

			ValidateNestedPrefabs();
			// ResetState reads both _cardInfo and _cardView, so both are set up first.
			ResetState();
			
			base.onShow(info);
			
			// A simplified info has no user controller, so it gets no money subscription and no
			// unlock animation.
			if (!_cardInfo.isSimplifiedView)
			{
				_unlockAnimation = new UnlockAnimation(this);
				_cardInfo.userController.moneyController.OnMoneyUpdated += OnMoneyUpdated;
			}
		}
		
		private void ValidateNestedPrefabs()
		{
			if (_cardView == null)
			{
				_cardView = cardViewParent.transform.AddChildSimple(cardViewPrefab);
				_cardView.transform.localScale = new Vector3(CARD_VIEW_SCALE, CARD_VIEW_SCALE, CARD_VIEW_SCALE);
			}
		}

		protected override void OnClearState()
		{
			// Uses the same condition as the subscription in onShow, so it only unsubscribes what
			// was subscribed.
			if (_cardInfo != null && !_cardInfo.isSimplifiedView)
			{
				_cardInfo.userController.moneyController.OnMoneyUpdated -= OnMoneyUpdated;
				_cardInfo = null;
			}
			
			Snippets.Dispose(ref _unlockAnimation);
			
			base.OnClearState();
		}
		
		private void OnMoneyUpdated()
		{
			// Skipped while unlocking, so a money change does not redraw the card mid-animation.
			if (isInputBlocked) return;
			
			ResetState();
		}

		private void ResetState()
		{
			useButton.gameObject.SetActive(false);
			openButton.gameObject.SetActive(false);
				
			SetCommonData();
			
			if (_cardInfo.isSimplifiedView)
			{
				_cardView.EnableSimplifiedView(false);
			}
			else
			{
				_cardView.EnableDetailedView();
				// Use appears only for an opened card not in the hand; Open appears only for a
				// locked card, together with its price.
				useButton.gameObject.SetActive(_cardInfo.isOpened && !_cardInfo.isInHand);
				openButton.gameObject.SetActive(!_cardInfo.isOpened);
				openPrice.ShowMoney(_cardInfo.data.buyPrice, _cardInfo.moneyController);
			}
			
		}
		
		private void SetCommonData()
		{
			title.text = _cardInfo.data.title;
			rarity.text = ViewConstants.GetRarityName(_cardInfo.data.rarity);
			_raritySprites.Set(_cardInfo.data.rarity);
			_cardView.cardView.raritySprites.Set(_cardInfo.data.rarity);
			applyType.text = ViewConstants.GetApplicationTypeName(_cardInfo.data.applyType);
			currentDescription.text = _cardInfo.data.desc;
			
			// The hint line is hidden when the hint is empty.
			descriptionHint.gameObject.SetActive(!string.IsNullOrEmpty(_cardInfo.data.hint));
			descriptionHint.text = _cardInfo.data.hint;
			
			descriptionTable.Reposition();
			
			_cardView.SetData(_cardInfo.data, _cardInfo.isOpened);
		}

		/// <summary>
		/// Returns 0 when there is no info or no user hero data, as in the simplified view.
		/// </summary>
		int IHasHeroId.heroId { get { return _cardInfo != null && _cardInfo.userHeroData != null ? _cardInfo.userHeroData.heroId : 0; } }
		
		/// <summary>
		/// Called by name from animation events. The Unlock and Upgrade events both run the same
		/// refresh.
		/// </summary>
		[UsedImplicitly]
		private void AnimatorEventUnlock()
		{
			if (_unlockAnimation != null)
			{
				_unlockAnimation.OnAnimatorUpgrade();
			}
		}

		[UsedImplicitly]
		private void AnimatorEventUpgrade()
		{
			if (_unlockAnimation != null)
			{
				_unlockAnimation.OnAnimatorUpgrade();
			}
		}

		[UsedImplicitly]
		private void AnimatorEventShown()
		{
			if (_unlockAnimation != null)
			{
				_unlockAnimation.OnAnimatorShown();
			}
		}
		
		[UsedImplicitly]
		private void AnimatorEventReturnCardComplete()
		{
			OnCardAnimationComplete.Fire();
		}
		
		/// <summary>
		/// Coordinates the unlock sequence between the server reply and the animator. It subscribes
		/// to hero data updates when constructed, and Dispose removes that handler.
		/// </summary>
		private class UnlockAnimation : IDisposable
		{
			private const string TRIGGER_RETURN = "ReturnCard";
			private const string ANIMFX_UNLOCK = "Unlock";
			
			/// <summary>
			/// Indexed by applyType cast to int, so the order must match that enum's values.
			/// </summary>
			protected static readonly string[] TRIGGER_APPLY_TYPES = new[]
			{
				"BeforeDealType",
				"AfterDealType"
			};

			private AbilityCardWindow _owner;
			private HeroScreenData _heroScreenData;
			
			/// <summary>
			/// null means idle, true means waiting, and false means the event has arrived for the
			/// current run.
			/// </summary>
			private bool? _waitServer;
			private bool? _waitAnimator;

			public UnlockAnimation(AbilityCardWindow owner)
			{
				_owner = owner;
				_heroScreenData = _owner._cardInfo.heroScreenData;
				_heroScreenData.OnServerUserHeroDataUpdated += OnServerUserHeroDataUpdated;
				
				animFX.Reset();
			}

			private AnimFXRoot animFX { get { return _owner._animFX; } }
			private AbilityData data { get { return _owner._cardInfo.data; } }

			/// <summary>
			/// The animation also counts as in progress while the effect root is out of its default
			/// state, even after both waits are over.
			/// </summary>
			public bool isInProgress { get { return (_waitServer.HasValue && _waitServer.Value) || (_waitAnimator.HasValue && _waitAnimator.Value) || !_owner._animFX.isDefaultState; } }

			public void Start()
			{
				// Only null is replaced, so a server update that came before Start (already false)
				// still counts.
				if (!_waitServer.HasValue)
					_waitServer = true;
				
				if (!_waitAnimator.HasValue)
					_waitAnimator = true;
				
				CPAudioController.PlayEvent(EEventTag.AbilityUpgradeWindow);
				
				animFX.RunItem(ANIMFX_UNLOCK);
				animFX.animator.SetTrigger(TRIGGER_APPLY_TYPES[(int) data.applyType]);
				animFX.animator.SetBool("isMana", data.usePrice.type == AbilityUsePrice.EType.mana);
			}

			public void OnAnimatorUpgrade()
			{
				// Swaps the card to its opened look while the animation is playing.
				_owner._cardInfo.UpdateUserData();
				_owner._cardView.SetData(data, _owner._cardInfo.isOpened);
				_owner._cardView.EnableDetailedView();
			}
			
			public void OnAnimatorShown()
			{
				_waitAnimator = false;
				TryTriggerReturn();
			}

			public void Dispose()
			{
				_heroScreenData.OnServerUserHeroDataUpdated -= OnServerUserHeroDataUpdated;
			}

			private void OnServerUserHeroDataUpdated(HeroCardData d)
			{
				// Repeated updates after arrival are ignored; an update in the idle (null) state
				// is still recorded.
				if (_waitServer.HasValue && !_waitServer.Value) return;
				
				_owner._cardInfo.UpdateUserData();
					
				_waitServer = false;
				TryTriggerReturn();
			}
			
			private void TryTriggerReturn()
			{
				Debug.Log(string.Format("[TryTriggerReturn] _waitServer={0} _waitAnimator={1}", _waitServer, _waitAnimator));
				// Both waits must be false. Resetting them to null lets a later Start begin a new
				// run.
				if (_waitServer.HasValue && !_waitServer.Value && _waitAnimator.HasValue && !_waitAnimator.Value)
				{
					_owner.ResetState();
					animFX.animator.SetTrigger(TRIGGER_RETURN);
					_waitAnimator = null;
					_waitServer = null;
				}
			}
		}
	}
}
