/*
 * Drives the animated reveal of a single ability card reward, with a grid or summary variant and a
 * variant that turns the card into dust. Init must run first: it creates the card child once, and
 * both Show methods write into it. Each Show method fills the card and labels, activates the
 * object and sets animator triggers. The animator calls back into the three parameterless
 * handlers, which raise the public events, send UI game events and play sound. If the object is
 * still inactive in the hierarchy, a trigger is held back and fired by OnEnable.
 */
using System;
using CasualPoker.Audio;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Base;
using CasualPoker.View.SceneViews.Common;
using CasualPoker.View.SceneViews.Heroes.Cards;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Bonus.Capsules
{
    public class RewardAbilityCardView : MonoBehaviour
    {
        private const string BEFORE_DEAL_TRIGGER = "BeforeDealType";
        private const string AFTER_DEAL_TRIGGER = "AfterDealType";

        private const string COMMON_CARD_TRIGGER = "DropCommon";
        private const string RARE_CARD_TRIGGER = "DropRare";
        private const string UNCOMMON_CARD_TRIGGER = "DropUncommon";
        private const string EPIC_CARD_TRIGGER = "DropEpic";
        private const string LEGENDARY_CARD_TRIGGER = "DropLegendary";

        private const string FINAL_SCREEN_SHOW = "Show";
        private const string FINAL_SCREEN_HIDE = "Hide";

        private const string HIDE_SINGLE_VIEW = "HideSingleView";
        private const string IS_DUST = "IsDust";

        [SerializeField] protected AbilityCardView cardViewPrefab;
        [SerializeField] protected Transform cardViewParent;
        [SerializeField] protected Animator animator;

        [Header("Big Card View")] [SerializeField]
        protected UISprite heroView;

        [SerializeField] protected UILabel heroName;
        [SerializeField] protected UILabel cardRarity;

        [Header("Grid View")] [SerializeField] protected UILabel cardRaritySmallView;

        public event Action ShowAnimationComplete;
        public event Action DustAnimationStart;

        [SerializeField] protected AudioCustomSettings _audioCustomSettings;

        [SerializeField] protected ResourceComponent _dustValue;

        AbilityCardView _cardView;

        /// <summary>
        /// Holds at most one trigger that was set while the object was inactive in the hierarchy; a
        /// later deferred trigger overwrites an earlier one.
        /// </summary>
        string _activeTrigger;

        private void OnEnable()
        {
            // Fires the held trigger once and then clears it, so enabling the object again does
            // not replay it.
            if (_activeTrigger != null)
            {
                animator.SetTrigger(_activeTrigger);
                _activeTrigger = null;
            }
        }

        public void Hide()
        {
            animator.SetTrigger(FINAL_SCREEN_HIDE);
        }

        public void HideSingleView()
        {
            animator.SetTrigger(HIDE_SINGLE_VIEW);
        }

        /// <summary>
        /// Safe to call repeatedly: the card child is created only on the first call, so later
        /// calls do nothing.
        /// </summary>
        public void Init()
        {
            if (_cardView == null)
            {
                _cardView = cardViewParent.AddChildSimple(cardViewPrefab, true, true);
                _cardView.name = "AbilityCardView";
                NGUITools.MarkParentAsChanged(gameObject);

                // Rebinds the animator after the new child is added under it, so the animator's
                // bindings include the new card.
                animator.Rebind();
            }
        }

        /// <summary>
        /// Grid-style display: fills the card and its rarity, then shows the small rarity label for
        /// every rarity except Normal, coloured with that rarity's card background colour.
        /// </summary>
        public void ShowInSummaryMode(AbilityData data)
        {
            _cardView.SetData(data, false, data.usePrice);
            _cardView.SetRarityData(data.rarity);
            switch (data.rarity)
            {
                case ERarity.Normal:
                {
                    cardRaritySmallView.gameObject.SetActive(false);
                    break;
                }
                default:
                {
                    cardRaritySmallView.gameObject.SetActive(true);
                    cardRaritySmallView.text = ViewConstants.GetRarityName(data.rarity);
                    cardRaritySmallView.color = ViewConstants.GetCardBgColor(data.rarity);
                    break;
                }
            }

            gameObject.SetActive(true);
            // SetActive(true) does not make the object active in the hierarchy while a parent is
            // inactive, so the Show trigger is queued in _activeTrigger for OnEnable instead of
            // being set now.
            if (!gameObject.activeInHierarchy)
            {
                _activeTrigger = FINAL_SCREEN_SHOW;
            }
            else
            {
                animator.SetTrigger(FINAL_SCREEN_SHOW);
            }
        }

        /// <summary>
        /// Full reveal: fills the card, hero avatar and rarity label, schedules the rarity's turn
        /// sound, then sets the dust flag, an apply-type trigger and a rarity trigger on the
        /// animator. Init must have run first.
        /// </summary>
        public void Show(AbilityData data, Model.Ability.Hero commonHeroData, int dustCount)
        {
            _cardView.SetData(data, false, data.usePrice);

            heroName.text = commonHeroData.title;
            heroView.spriteName = ViewConstants.GetMenuAvatarNameForHero(commonHeroData.id);

            cardRarity.text = ViewConstants.GetRarityName(data.rarity);

            gameObject.SetActive(true);

            // The sound is delayed by rewardAbilityTurnDelay from the audio settings rather than
            // played at once.
            CPAudioController.PlayEventDelayed(GetAudioTag(data.rarity), _audioCustomSettings.rewardAbilityTurnDelay);

            // A positive dustCount marks the card as turned into dust; zero or a negative count is
            // treated as a normal card.
            var dust = dustCount > 0;
            animator.SetBool(IS_DUST, dust);
            _dustValue.gameObject.SetActive(dust);
            if (dust)
            {
                _dustValue.ShowMoney(Model.MoneyData.Dust(dustCount), true);
            }
            else
            {
                // Only a card that did not become dust is passed to CookieViewedCards.AddNewCard.
                CookieViewedCards.AddNewCard(data.id, false);    
            }

            // Apply types other than these two set no apply-type trigger.
            switch (data.applyType)
            {
                case AbilityData.EApplyType.BeforeAction:
                {
                    animator.SetTrigger(AFTER_DEAL_TRIGGER);
                    break;
                }
                case AbilityData.EApplyType.BeforeDeal:
                {
                    animator.SetTrigger(BEFORE_DEAL_TRIGGER);
                    break;
                }
            }

            // Each rarity has its own drop trigger, and Normal maps to the common drop; a rarity
            // outside these five sets no drop trigger.
            switch (data.rarity)
            {
                case ERarity.Normal:
                {
                    animator.SetTrigger(COMMON_CARD_TRIGGER);
                    break;
                }
                case ERarity.Uncommon:
                {
                    animator.SetTrigger(UNCOMMON_CARD_TRIGGER);
                    break;
                }
                case ERarity.Rare:
                {
                    animator.SetTrigger(RARE_CARD_TRIGGER);
                    break;
                }
                case ERarity.Epic:
                {
                    animator.SetTrigger(EPIC_CARD_TRIGGER);
                    break;
                }
                case ERarity.Legendary:
                {
                    animator.SetTrigger(LEGENDARY_CARD_TRIGGER);
                    break;
                }
            }
        }

        /// <summary>
        /// No code here calls this; [UsedImplicitly] marks it as invoked by name, as the animator's
        /// events are. It raises DustAnimationStart, sends the UI dust-start event and plays the
        /// dust sound.
        /// </summary>
        [UsedImplicitly]
        void OnDustAnimationStart()
        {
            DustAnimationStart.Fire();
            UIGameEvents.SendAbilityDustAnimationStart(this);
            CPAudioController.PlayEvent(EEventTag.DustAnim);
        }

        [UsedImplicitly]
        void OnDustAnimationComplete()
        {
            UIGameEvents.SendAbilityDustAnimationEnd(this);
        }

        [UsedImplicitly]
        void OnShowAnimationComplete()
        {
            ShowAnimationComplete.Fire();
        }

        /// <summary>
        /// Rare, Epic and Legendary each have their own turn sound; Normal, Uncommon and any other
        /// rarity share the generic AbilityRewardTurn tag.
        /// </summary>
        private static EEventTag GetAudioTag(ERarity r)
        {
            switch (r)
            {
                case ERarity.Rare:
                    return EEventTag.AbilityRewardTurnRare;
                case ERarity.Epic:
                    return EEventTag.AbilityRewardTurnEpic;
                case ERarity.Legendary:
                    return EEventTag.AbilityRewardTurnLegendary;
                default:
                    return EEventTag.AbilityRewardTurn;
            }
        }
    }
}
