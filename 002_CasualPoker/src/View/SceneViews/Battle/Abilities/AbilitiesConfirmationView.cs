/*
 * Runs the card-choosing step that confirms an ability. From the ability, the incoming parameters
 * and a callback, it picks a confirmation strategy and a card decorator prefab by the parameters'
 * confirmation type and hands both to chooseCardsView. The current strategy's OnParamsChosen is
 * the only way back. When it fires, the callback gets the stored ability data and the chosen
 * outgoing parameters, and the choice view stops taking input. Init must run before any strategy
 * is shown. Reset and OnDestroy drop the strategy so that its event no longer reaches this view.
 */
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle.Ability.Confirmation;
using OutgoingConfirmationParams = CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.ChooseCards;
using Strategy = CasualPoker.View.SceneViews.Battle.ChooseCards.Strategy;
using BaseInConfirmationParams = CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams.BaseInConfirmationParams;
using ChangeRankRandomlyInParams = CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams.ChangeRankRandomlyInParams;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    using System;
    using UnityEngine;
    
    
    public class AbilitiesConfirmationView : MonoBehaviour
    {
        
        public ChooseCardsView chooseCardsView;
        
        public Buttons.UserActionButtons userActionButtons;
        
        public ChooseCards.RankChangeAnimation rankChange;
        
        /// <summary>
        /// InstantiateConfirmStrategy picks one of these decorator prefabs per confirmation type;
        /// types that set none keep moveUpDecoratorPrefab.
        /// </summary>
        public ChooseCards.ChooseCardDecorator showBackDecoratorPrefab;
        
        public ChooseCards.ChooseCardDecorator moveUpDecoratorPrefab;
        
        public ChooseCards.ChooseCardDecorator changeRankDecoratorPrefab;
        
        public ChooseCards.ChooseCardDecorator revertCardDecoratorPrefab;

        public ChooseCards.ChooseCardDecorator removeSuitDecoratorPrefab;
        
        public ChooseCards.ChooseCardDecorator deckDecoratorPrefab;
        
        /// <summary>
        /// Passed to RankChooseStrategy for ViewRankChoose only.
        /// </summary>
        public ChooseCards.RankView rankViewPrefab;

        /// <summary>
        /// Passed to DeckChooseStrategy for ChangeCardAny2DeckChoose only.
        /// </summary>
        public ChooseCards.DeckChooseGrid deckChooseGridPrefab;
        
        /// <summary>
        /// State of the confirmation in progress: set by ShowCardsToChoose and cleared by Reset.
        /// </summary>
        private AbilityData _abilityData;
        
		private Strategy.BaseConfirmViewStrategy _confirmStategy;

        private BaseInConfirmationParams _inConfirmationParams;
        
		/// <summary>
		/// Receives the stored ability data together with the parameters the strategy reports.
		/// </summary>
		private Action<AbilityData, OutgoingConfirmationParams.BaseOutConfirmationParams> _callback;

        /// <summary>
        /// Call once before any ShowCardsToChoose; it only forwards the card keeper and
        /// userActionButtons to chooseCardsView.
        /// </summary>
        public void Init(CardKeeper keeper) {
            chooseCardsView.Init(keeper, userActionButtons);
        }
        
        /// <summary>
        /// Unsubscribes from the current strategy so it cannot call back into a destroyed view.
        /// </summary>
        private void OnDestroy() {
            SetConfirmStrategy(null);
        }
        
        /// <summary>
        /// The strategy is detached before the cards are hidden, so any OnParamsChosen raised while
        /// hiding no longer reaches this view.
        /// </summary>
        public void Reset() {
            _abilityData = null;
            _callback = null;
            SetConfirmStrategy(null);
            chooseCardsView.HideCards();
            _inConfirmationParams = null;
		}
        
		/// <summary>
		/// All three fields are stored before the strategy is built, because
		/// InstantiateConfirmStrategy reads _inConfirmationParams, and a reported choice needs
		/// _abilityData and _callback. incomingConfirmationParams must not be null, since its type
		/// is read here.
		/// </summary>
		public void ShowCardsToChoose(AbilityData abilityData, BaseInConfirmationParams incomingConfirmationParams, Action<AbilityData, OutgoingConfirmationParams.BaseOutConfirmationParams> callback)
        {
            _abilityData = abilityData;
            _callback = callback;
            _inConfirmationParams = incomingConfirmationParams;
			InstantiateConfirmStrategy(incomingConfirmationParams.type);
		}

        /// <summary>
        /// Hides the choose view but, unlike Reset, keeps the current strategy, data and callback.
        /// </summary>
        public void HideAll() {
            chooseCardsView.HideAll();
        }
        
		#region Strategies

        /// <summary>
        /// Maps the type to a strategy and a decorator. For example, ChangeCardMyRankChoose gets
        /// changeRankDecoratorPrefab and a ChangeRankStrategy, while LockCardChoose sets no
        /// decorator, so moveUpDecoratorPrefab stays. A type with no case leaves the previous
        /// _confirmStategy (null after Reset) and still shows it.
        /// </summary>
        private void InstantiateConfirmStrategy(EConfirmationType confirmationType) {
            ChooseCardDecorator decorator = moveUpDecoratorPrefab;
            
            switch(confirmationType) {

                // Both hand choices show card backs instead of the move-up decorator.
                case EConfirmationType.HandCardsChoose:
                    decorator = showBackDecoratorPrefab;
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.HandChooseStrategy(_inConfirmationParams));
                    break;

                case EConfirmationType.HandDoubleChoose:
                    decorator = showBackDecoratorPrefab;
                    SetConfirmStrategy(new Strategy.TwoHandsDropOneStrategy(_inConfirmationParams));
                    break;

                case EConfirmationType.ChangeCardMyToOpponentChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateChangeMyCardsToRivalStrategy(_inConfirmationParams));
                    break;
                
                case EConfirmationType.ViewCardMinMaxChoose:
                    SetConfirmStrategy(new Strategy.ShowMinMaxRivalCardStrategy(_inConfirmationParams));
                    break;
                
                case EConfirmationType.ChangeCardCommonToOpponentMinMaxChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateChangeWithMinMax(_inConfirmationParams));
                    break;

                case EConfirmationType.LockCardChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateLockCardsStrategy(_inConfirmationParams));
                    break;
                
                case EConfirmationType.LockCardsMyAndOpponentChoose:
                    SetConfirmStrategy(Strategy.ParallelStrategyFactory.LockCardsMyAndOpponentChoose(_inConfirmationParams));
					break;
                
                // Three change types share one strategy and the default decorator; the params
                // passed in still carry the specific type.
                case EConfirmationType.ChangeCardMyChoose:
                case EConfirmationType.ChangeCardAnyChoose:
                case EConfirmationType.ChangeCardCommonChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateChangeCardsStrategy(_inConfirmationParams));
                    break;

                // Same strategy as the change cases above, but with the revert decorator.
                case EConfirmationType.ChangeCardMyToOppositeChoose:
                    decorator = revertCardDecoratorPrefab;
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateChangeCardsStrategy(_inConfirmationParams));
                    break;

                // Two types share one parallel strategy built from the same params.
                case EConfirmationType.ChangeCardsMyAndOpponentChoose:
                case EConfirmationType.ChangeCardMyLikeOpponentChoose:
					SetConfirmStrategy(Strategy.ParallelStrategyFactory.ChangeCardsMyAndOpponentChoose(_inConfirmationParams));
                    break;

                case EConfirmationType.HideCardCommonChoose:
					SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateHideCardCommonChooseStrategy(_inConfirmationParams));
					break;
                
                case EConfirmationType.ChangeCardMyToCommonChoose:
					SetConfirmStrategy(Strategy.ParallelStrategyFactory.ChangeCardMyToCommonChoose(_inConfirmationParams));
                    break;

                // Manual and random rank changes both use the change-rank decorator.
                case EConfirmationType.ChangeCardMyRankChoose:
                case EConfirmationType.ChangeCardCommonRankChoose:
                    decorator = changeRankDecoratorPrefab;
                    SetConfirmStrategy(new Strategy.ChangeRankStrategy(_inConfirmationParams));
                    break;

                case EConfirmationType.ChangeCardMyRankRandomChoose:
                case EConfirmationType.ChangeCardCommonRankRandomChoose:
                    decorator = changeRankDecoratorPrefab;
                    // The "as" cast gives null for any params type other than
                    // ChangeRankRandomlyInParams, and reading the field would then throw.
                    // ShowChange gets true for a positive value such as 1, and false for 0 or -1.
                    rankChange.ShowChange((_inConfirmationParams as ChangeRankRandomlyInParams).changeRankValueParam > 0);
                    SetConfirmStrategy(new Strategy.ChangeRankRandomStrategy(_inConfirmationParams));
                    break;

                case EConfirmationType.ChangeCardColorChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateChangeCardColorStrategy(_inConfirmationParams));
                    break;

                case EConfirmationType.ChangeCardCommonToOpponentChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateChangeCommonCardToRivalStrategy(_inConfirmationParams));
                    break;
                
                case EConfirmationType.RemoveCardsSuitChoose:
                    decorator = removeSuitDecoratorPrefab;
                    SetConfirmStrategy(new Strategy.RemoveSuitStrategy(_inConfirmationParams));
                    break;
                
                // Buying a hand card and choosing a common card from a list both use the deck
                // decorator.
                case EConfirmationType.BuyCardHandChoose:
                    decorator = deckDecoratorPrefab;
					SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateOneCardSelectStrategy(_inConfirmationParams));
                    break;

                case EConfirmationType.ChangeCardCommonFromListChoose:
                    decorator = deckDecoratorPrefab;
					SetConfirmStrategy(Strategy.ParallelStrategyFactory.ChangeCardCommonFromListChoose(_inConfirmationParams));
                    break;

                // Same single-card strategy as BuyCardHandChoose, but with the default move-up
                // decorator.
                case EConfirmationType.IgnoreCardCommonInOpponentComboChoose:
					SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateOneCardSelectStrategy(_inConfirmationParams));
                    break;
                
                // No decorator at all; this is the only strategy built from the confirmation type
                // instead of the incoming params.
                case EConfirmationType.ViewRankChoose:
                    decorator = null;
					SetConfirmStrategy(new Strategy.RankChooseStrategy(rankViewPrefab, confirmationType));
                    break;

                case EConfirmationType.BurnCardMyChoose:
                    SetConfirmStrategy(Strategy.SimpleSelectStrategyFactory.CreateBurnOneCardStrategy(_inConfirmationParams));
                    break;
                
                case EConfirmationType.ChangeCardAny2DeckChoose:
                    SetConfirmStrategy(new Strategy.DeckChooseStrategy(deckChooseGridPrefab, _inConfirmationParams));
                    break;
            }

            // Runs even when no case matched, with whatever strategy is current.
            chooseCardsView.ShowStrategy(_confirmStategy, decorator);
        }

        /// <summary>
        /// Moves the OnParamsChosen subscription from the old strategy to the new one, so only the
        /// current strategy can report; passing null just detaches.
        /// </summary>
        private void SetConfirmStrategy(Strategy.BaseConfirmViewStrategy confirmStrategy) {
			if (_confirmStategy != null) {
                _confirmStategy.OnParamsChosen -= OnConfirmParamsChosen;
			}
            
			_confirmStategy = confirmStrategy;
            
            if(_confirmStategy != null) {
                _confirmStategy.OnParamsChosen += OnConfirmParamsChosen;
            }
        }
		
        /// <summary>
        /// The callback runs first; if it resets this view, the collider and blackout calls below
        /// still run afterwards and block further card input.
        /// </summary>
        private void OnConfirmParamsChosen(OutgoingConfirmationParams.BaseOutConfirmationParams confirmationParams) {
			_callback(_abilityData, confirmationParams);
            chooseCardsView.DeactivateColliders();
            chooseCardsView.actionButtons.ShowBlackout();
		}
		
		#endregion Strategies
	}
}
