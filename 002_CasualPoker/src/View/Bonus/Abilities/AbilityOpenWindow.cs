/*
 * Shows a single ability card won as a bonus and closes only after three things have happened: the
 * card's show animation finished, the server answered for the event, and the player tapped. onShow
 * resets state and subscribes to the info's server-response event, and OnShowAnimFinished fills in
 * the card, name and rarity. The card's completion callback, the server response and Tap each
 * recheck the close and hint conditions. The card view and hint animation are created once and
 * reused on later showings.
 */
using UnityEngine;
using System;
using CasualPoker.Dto;
using NorleTia.WinSystem;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Events;
using CasualPoker.View.Bonus.Capsules;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.Windows;
using DG.Tweening;
using CasualPoker.Model.Res;
using CasualPoker.Logic.Controllers;

namespace CasualPoker.View.Bonus.Abilities
{
	public class AbilityOpenWindow : PokerBaseWindow
	{
        [SerializeField]
        protected RewardAbilityCardView _abilityCardPrefab;

        [SerializeField]
        protected Transform             _abilityParent;

        [SerializeField]
		protected UIWidget _hintLabel;

		[SerializeField]
		protected float _hintAnimTime;

		[SerializeField]
		protected Animator _animator;

        [SerializeField]
        protected UILabel _abilityName;
        [SerializeField]
        protected UILabel _abilityRarity;
        
        
        private AbilityOpenInfo _info;
        private RewardAbilityCardView _abilityCardView;
        
		private RectAlphaAnimation _hintAlphaAnimation;

		/// <summary>
		/// Set by Tap and cleared by ResetAll; while it is set, the hint is never shown.
		/// </summary>
		private bool _askedToClose;
		private bool _showAnimationComplete;
        public override bool isWholeScreenWindow { get { return true; } }
        public override bool canBeClosedWithBackButton { get { return false; } }
        protected override EWindowType pokerWindowType { get { return EWindowType.AbilityOpenBonus; } }

        protected override void onShow (BaseWindowInfo info)
        {
            ResetAll ();
           
            _info = info  as AbilityOpenInfo;
            // The card view is created on the first showing only, so its event handlers are
            // attached exactly once and later showings reuse it.
            if (_abilityCardView == null)
            {
                _abilityCardView = GameObjectUtils.AddChildSimple(_abilityParent, _abilityCardPrefab, true, false);
                _abilityCardView.ShowAnimationComplete += OnShowAbilityComplete;
                _abilityCardView.DustAnimationStart    += OnDustAnimationStart;
                _abilityCardView.Init();

                _hintAlphaAnimation = new RectAlphaAnimation(_hintLabel, _hintAnimTime, true);
                _hintAlphaAnimation.ResetAll();
            }
            _abilityCardView.gameObject.SetActive(false);

            // If the response has already arrived there is nothing to wait for; otherwise the hint
            // and close checks run again when it arrives.
            if (!_info.isServerResponseReceived)
            {
                _info.OnServerResponseReceived += OnServerResponseReceived;
            }
        }
        
        protected override void OnShowAnimFinished()
        {
            try
            {
                _abilityCardView.gameObject.SetActive(true);
                // Only the first bonus is displayed; if it is missing or is not a CardResource,
                // the code below throws and the catch closes the window.
                var abRes = _info.eventData.bonuses[0] as CardResource;
                if(abRes.dustCount > 0)
                {
                    // When the reward includes dust, the top panel skips its next dust fly
                    // animation.
                    View.SceneViews.MainMenu.TopPanelFlyAnim.IgnoreNextAnim (Model.MoneyData.EType.dust);
                }
                var abData  = GameDataHelper.GetAbilityData(_info.gameData, abRes);
                _abilityCardView.Show(abData, _info.gameData.GetHeroById(abRes.heroId), abRes.dustCount);
                
                string rarity = string.Empty;
                // Normal rarity leaves the rarity label empty.
                if (abData.rarity != ERarity.Normal)
                {
                    rarity = ViewConstants.GetRarityName(abData.rarity);
                }

                _abilityName.text   = abData.title;
                _abilityRarity.text = rarity;

                _animator.SetTrigger("Show");

            } catch (Exception e)
            {
                // Any failure while filling in the card hides it and closes the window, rather
                // than leaving it waiting for a tap.
                Debug.LogException(e);
                _abilityCardView.gameObject.SetActive(false);
                Close();
            }
        }

        protected override void OnClose ()
        {
            base.OnClose ();
            _info.CallWindowShowComplete ();
        }

        protected override void OnClearState ()
        {
            ResetAll ();
        }

        public void Tap ()
        {
            _askedToClose = true;
            CheckCloseWindow ();
        }
        
        private void OnDustAnimationStart ()
        {
            _animator.SetTrigger ("HideDesc");
        }

		private void OnShowAbilityComplete ()
		{
			_showAnimationComplete = true;
            CheckHintShowing ();
			CheckCloseWindow ();
		}

		private void OnServerResponseReceived ()
		{
            CheckHintShowing ();
            CheckCloseWindow ();
		}

		private void CheckCloseWindow ()
		{
			// Example: a tap before the server replies sets _askedToClose but closes nothing; the
			// later OnServerResponseReceived passes all three checks and closes the window.
			if (_askedToClose && _showAnimationComplete && _info.isServerResponseReceived) 
            {
                _hintAlphaAnimation.Hide ();
                _animator.SetTrigger("Hide");
                _animator.SetTrigger("HideDesc");
				Close ();
			}
		}

        private void CheckHintShowing ()
        {
            // The hint appears only in the gap after the card finished and the server replied, but
            // before the player tapped.
            if (!_askedToClose && _showAnimationComplete && _info.isServerResponseReceived)
            {
                _hintAlphaAnimation.Show ();
            }
        }

		/// <summary>
		/// Unsubscribes from the previous info, so a response from an old info cannot run checks
		/// during the next showing.
		/// </summary>
		private void ResetAll ()
		{
			_askedToClose = false;
			_showAnimationComplete = false;

			if (_info != null)
			{
				_info.OnServerResponseReceived -= OnServerResponseReceived;
				_info = null;
			}
			if (_hintAlphaAnimation != null) 
			{
				_hintAlphaAnimation.ResetAll ();
			}
		}
	}
}
