/*
 * Read-only view of one poker battle: the bank, blinds, dealer, both players, mode and stage,
 * board cards, available actions, specials, abilities and a timing controller. Changes reach
 * listeners as events. Some are parameterless signals to re-read properties, and others carry
 * payloads such as finish data, animations, hints or predictions. Network response pacing goes
 * through OnNewResponse, HandleNextResponse and OnResponseHandled. Because HandleNextResponse is a
 * method the caller invokes, the consumer decides when the next response is processed.
 */
using CasualPoker.Logic.Controllers.Timing;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Actions;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.Model.Battle.Money;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.SceneViews.Battle.History;
using System;
using System.Collections.Generic;

namespace CasualPoker.Logic.Controllers
{

    public interface IBattleController
    {
        #region Public interface

        int bank { get; }
        int dealerId { get; }
        int bigBlind { get; }
        int smallBlind { get; }

        /// <summary>
        /// Model.Battle types are written fully qualified because only its sub-namespaces are
        /// imported above.
        /// </summary>
        Model.Battle.PlayerBattleData user { get; }
        Model.Battle.PlayerBattleData rival { get; }
        Model.Battle.EBattleMode battleMode { get; }
        Model.Battle.EBattleState battleState { get; }
        List<Model.Battle.AdvancedCard> boardCards { get; }
        Model.Battle.FoundPlayerData foundRivalData { get; }

        PlayerAction[] availablePlayerActions { get; }
        PlayerSpecials[] playerSpecials { get; }
        Model.Battle.Ability.PlayerAbilities availablePlayerAbilities { get; }

        /// <summary>
        /// Exposes turn and time-bank countdown state as described by ETimingState.
        /// </summary>
        ITimingController timingController { get; }
        bool isBattleInProgress { get; }
        bool isCurrentBattleFinished { get; }
        bool isUsersTurn { get; }
        bool hasResponses { get; }
        string arenaId { get; }

        // Battle update events:
        event Action OnNewRound;
        event Action OnDealCards;
        event Action OnShowCards;
        event Action OnBetsChange;
        event Action OnActionTimeout;
        event Action OnBattleStarted;
        event Action<int> OnUserGiveup;
        event Action OnGlobalStateUpdated;
        event Action OnDealAdditionalCards;
        event Action OnPlayerActionsChange;
        event Action OnAfterDealStageChange;
        event Action<int[]> OnWinPrediction;
        event Action OnPlayerSpecialsUpdated;
        event Action<Model.Battle.BattleHint> OnBattleHint;
        event Action OnPlayersAbilitiesUpdated;
        event Action<BetReturnData> OnBetReturn;
        event Action<BankReturnData> OnBankReturn;
        event Action<Model.Battle.FinishRoundData> OnRoundFinished;
        event Action<BaseAnimData[]> OnBattleAnimations;
        event Action<Model.Battle.ECombination> OnCombinationPrediction;
        /// <summary>
        /// Carries HistoryElement from the View namespace, so this Logic interface compiles against
        /// View code.
        /// </summary>
        event Action<List<HistoryElement>> OnHistoryRestored;
        event Action<Model.Battle.ReadyUsersState> OnPlayersReadyStateChanged;
        event Action<Model.Battle.Ability.AppliedHeroAbilityData> OnHeroAbilityApplied;
        event Action<Model.Battle.Ability.AppliedAbilityData> OnAbilityAppliedByPlayer;
        event Action<int, int, PlayerAction.EActionType> OnPokerAction;
        event Action<Model.Battle.BattleCardsCombinationData> OnBattleCardsCombination;
        event Action<Model.Battle.FinishBattleData> OnBattleFinished;

        // Ability confirmation
        event Action<Model.Ability.AbilityData, Model.Battle.Ability.Confirmation.IncomingConfirmationParams.BaseInConfirmationParams> OnAbilityConfirmationRequested;

        // Network responses handling management:
        event Action OnNewResponse;
        event Action OnResponseHandled;
        /// <summary>
        /// Called by the consumer rather than raised as an event; hasResponses is the matching bool
        /// flag.
        /// </summary>
        void HandleNextResponse();

        #endregion Public Inteface
    }

}
