/*
 * Keeps the client-side model of a two-player poker battle (bank, blinds, board and hand cards,
 * stage, available actions and abilities) and updates it from server responses, raising an event
 * after each change so views can react. The constructor wraps the dispatcher in a CommandProxy and
 * registers one handler per command. The two game-start commands go straight to the dispatcher.
 * Every other handler is registered on the proxy and runs when HandleNextResponse asks the proxy
 * to handle its next response. Handlers split data between user and rival by comparing ids with
 * _currentUserId, so SetCurrentUserId must run before game state arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Dispatcher;
using CasualPoker.Dto;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.BattleAbilities;
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Dto.Response.BattleCommon;
using CasualPoker.Dto.Response.BattleRounds;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle.Actions;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.Model.Battle.Impact;
using CasualPoker.Model.Battle.Money;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.Logic.Controllers.Timing;
using CasualPoker.View.SceneViews.Battle.History;

namespace CasualPoker.Logic.Controllers
{
	/// <summary>
	/// Also serves as the IParseContext handed to response parsing, exposing the current user,
	/// rival, battle id and game data.
	/// </summary>
	public class BattleController : IParseContext, IBattleController
	{
		/// <summary>
		/// Static, so it outlives any instance and Reset; written from idInternal on each
		/// successful game start.
		/// </summary>
		public static int lastBattleInternalId;
		/// <summary>
		/// Static and not cleared by Reset; overwritten from the round field of every GameState or
		/// GameNewRound snapshot.
		/// </summary>
		public static int lastBattleRound;

		private readonly CommandProxy _commandProxy;
		private readonly IErrorHandler _errorHandler;
		private readonly ICommandDispatcher _dispatcher;
		private readonly TimingController _timingController;
		private readonly IGameDataController _gameDataController;

		/// <summary>
		/// Every user-versus-rival decision compares against this value, which stays 0 until
		/// SetCurrentUserId is called.
		/// </summary>
		private int _currentUserId;
		/// <summary>
		/// A non-empty value means a battle is in progress; set on game start and by each state
		/// snapshot, cleared by Reset.
		/// </summary>
		private string _battleId;

		public event Action OnNewRound;
		public event Action OnDealCards;
		public event Action OnShowCards;
		public event Action OnBetsChange;
		public event Action OnActionTimeout;
		public event Action OnBattleStarted;
		public event Action<int> OnUserGiveup;
		public event Action OnGlobalStateUpdated;
		public event Action OnDealAdditionalCards;
		public event Action OnPlayerActionsChange;
		public event Action OnPlayerSpecialsUpdated;
		public event Action<BattleHint> OnBattleHint;
		public event Action OnPlayersAbilitiesUpdated;
		public event Action<BetReturnData> OnBetReturn;
		public event Action<BankReturnData> OnBankReturn;

		public event Action<int[]> OnWinPrediction;
		public event Action<BattleCardsCombinationData> OnBattleCardsCombination;

		public event Action<FinishRoundData> OnRoundFinished;
		public event Action<BaseAnimData[]> OnBattleAnimations;

		public event Action OnAfterDealStageChange;
		public event Action<ECombination> OnCombinationPrediction;

		public event Action<List<HistoryElement>> OnHistoryRestored;

		public event Action<ReadyUsersState> OnPlayersReadyStateChanged;

		public event Action<CasualPoker.Model.Battle.Ability.AppliedAbilityData> OnAbilityAppliedByPlayer;
		public event Action<CasualPoker.Model.Battle.Ability.AppliedHeroAbilityData> OnHeroAbilityApplied;

		public event Action<int, int, PlayerAction.EActionType> OnPokerAction;
		public event Action<FinishBattleData> OnBattleFinished;

		public event Action<CasualPoker.Model.Ability.AbilityData, BaseInConfirmationParams> OnAbilityConfirmationRequested;

		public event Action OnNewResponse;
		public event Action OnResponseHandled;
		public bool hasResponses => _commandProxy.hasResponses;

		int IParseContext.userID => _currentUserId;
		/// <summary>
		/// Reports 0 until a state snapshot has supplied a rival.
		/// </summary>
		int IParseContext.rivalID => rival != null ? rival.id : 0;
		string IParseContext.battleID => _battleId;
		IGameDataController IParseContext.gameData => _gameDataController;

		/// <summary>
		/// Any id other than the current user's resolves to the rival's hero, so both user and
		/// rival must already be set.
		/// </summary>
		int IParseContext.GetHeroId(int playerId)
		{
			if (playerId == _currentUserId)
			{
				return user.heroId;
			}

			return rival.heroId;
		}

		public int bank { get; private set; }
		public int dealerId { get; private set; }
		public int bigBlind { get; private set; }
		public int smallBlind { get; private set; }
		public PlayerBattleData user { get; private set; }
		public PlayerBattleData rival { get; private set; }
		public EBattleMode battleMode { get; private set; }
		public EBattleState battleState { get; private set; }
		
		public List<AdvancedCard> boardCards { get; private set; }
		public FoundPlayerData foundRivalData { get; private set; }
		public PlayerSpecials[] playerSpecials { get; private set; }

		public PlayerAction[] availablePlayerActions { get; private set; }
		public PlayerAbilities availablePlayerAbilities { get; private set; }
		public ITimingController timingController => _timingController;
		public bool isBattleInProgress => !string.IsNullOrEmpty(_battleId);

		/// <summary>
		/// Also true while a GameFinish command is still held by the proxy, so callers learn the
		/// battle is over before BattleFinishHandler has set Completed.
		/// </summary>
		public bool isCurrentBattleFinished
		{
			get
			{
				if (battleState == EBattleState.Completed)
				{
					return true;
				}

				return _commandProxy.IsHasCommandInQueue(EClientCommand.GameFinish);
			}
		}

		/// <summary>
		/// False both before any actions arrive and after an actions update addressed to the rival,
		/// which replaces the list with an empty array.
		/// </summary>
		public bool isUsersTurn => availablePlayerActions != null && availablePlayerActions.Length > 0;
		public string arenaId { get; private set; }

		/// <summary>
		/// The proxy's new-response event is subscribed before handlers are registered, and the
		/// timing controller is owned by this instance.
		/// </summary>
		public BattleController(ICommandDispatcher dispatcher, IGameDataController gameDataController, IErrorHandler eh)
		{
			_dispatcher = dispatcher;

			_commandProxy = new CommandProxy(dispatcher, eh);
			_commandProxy.OnNewResponse += NewResponseHandler;

			_gameDataController = gameDataController;
			_errorHandler = eh;
			_timingController = new TimingController();

			RegisterCommandsHandler();
		}

		/// <summary>
		/// OnResponseHandled fires only after the proxy call returns, so its listeners see the
		/// model after the handler's changes.
		/// </summary>
		public void HandleNextResponse()
		{
			_commandProxy.HandleNextResponse();
			OnResponseHandled.Fire();
		}

		/// <summary>
		/// Clears only the battle identity, players, found rival and proxy responses; bank, board,
		/// blinds and actions keep old values until the next state snapshot overwrites them.
		/// </summary>
		public void Reset()
		{
			_battleId = null;
			user = null;
			rival = null;
			foundRivalData = null;
			battleState = EBattleState.Undefined;
			_commandProxy.ClearAllSavedResponses();
		}

		public void SetCurrentUserId(int value)
		{
			_currentUserId = value;
		}

		private void NewResponseHandler()
		{
			OnNewResponse.Fire();
		}

		/// <summary>
		/// Replaces the whole model from a full snapshot. Players are split before anything else,
		/// the snapshot's card list becomes boardCards itself (later cards are added to that list),
		/// and actions are emptied so the turn waits for a fresh GameAvailableActions.
		/// </summary>
		private void GetGameStateHandler(GetGameStateResponseDto responseDto)
		{
			bank = responseDto.bank;
			battleState = responseDto.state;
			battleMode = responseDto.battleMode;
			dealerId = responseDto.dealerId;
			_battleId = responseDto.battleId;
			arenaId = responseDto.arenaId;

			InitPlayers(responseDto.players);

			boardCards = responseDto.deckCards;
			availablePlayerActions = PlayerAction.EMPTY_ARR;

			UpdateBlinds(responseDto.blindSmall, responseDto.blindBig);

			lastBattleRound = responseDto.round;
		}

		private void ShowCardsHandler(ResponseDto data)
		{
			CardsImpactResponseDto tmp = data as CardsImpactResponseDto;
			ApplyCardsStateImpact(tmp.cardsImpact);

			OnShowCards.Fire();
		}

		/// <summary>
		/// Picks the stage from the impact: a deal carrying, say, 3 board cards moves to Preflop,
		/// while one with 0 board cards only dealt hands and moves to BeforeDealConfirm.
		/// </summary>
		private void DealCardsHandler(ResponseDto data)
		{
			CardsImpactResponseDto tmp = data as CardsImpactResponseDto;
			ApplyCardsStateImpact(tmp.cardsImpact);

			if (tmp.cardsImpact.boardCards.Length > 0)
			{
				battleState = EBattleState.Preflop;
			}
			else
			{
				battleState = EBattleState.BeforeDealConfirm;
			}

			OnDealCards.Fire();
		}

		/// <summary>
		/// A player matching _currentUserId becomes user and any other becomes rival; if the list
		/// lacks one side, the previous object for that side stays.
		/// </summary>
		private	void InitPlayers(List<PlayerBattleData> players)
		{
			foreach (PlayerBattleData playerBattleData in players)
			{
				if (playerBattleData.id == _currentUserId)
				{
					user = playerBattleData;
				}
				else
				{
					rival = playerBattleData;
				}
			}
		}

		private void UpdateBlinds(int sb, int bb)
		{
			smallBlind = sb;
			bigBlind = bb;
		}

		/// <summary>
		/// Responses of another type are ignored. Actions are kept only when addressed to the
		/// current user; an update for the rival empties them, ending the user's turn.
		/// </summary>
		private void PlayersActionUpdateHandler(ResponseDto data)
		{
			GetAvailableActionsResponseDto tmp = data as GetAvailableActionsResponseDto;
			if (tmp == null)
			{
				return;
			}

			if (tmp.userId == _currentUserId)
			{
				availablePlayerActions = tmp.availableActions;
			}
			else
			{
				availablePlayerActions = PlayerAction.EMPTY_ARR;
			}

			OnPlayerActionsChange.Fire();
		}

		/// <summary>
		/// An ability list addressed to anyone but the current user is logged and dropped, leaving
		/// the previous list in place.
		/// </summary>
		private void GameAvailableAbilitiesHandler(ResponseDto data)
		{
			DoActionAbilityResponseDto tmp = data as DoActionAbilityResponseDto;
			if (tmp == null)
			{
				return;
			}

			if (tmp.userId != _currentUserId)
			{
				Debug.LogWarning("[BattleController] server should not send rival abilities for security reason");
				return;
			}

			availablePlayerAbilities = tmp.playerAbilities;
			OnPlayersAbilitiesUpdated.Fire();
		}

		/// <summary>
		/// OnBattleStarted fires before lastBattleInternalId is written, so its listeners still
		/// read the previous battle's internal id.
		/// </summary>
		private void GameStartSuccessfullHandler(ResponseDto dto)
		{
			BattleStartedResponseDto tmp = dto as BattleStartedResponseDto;
			_battleId = tmp.battleId;
			foundRivalData = tmp.opponentData;
			OnBattleStarted.Fire();
			lastBattleInternalId = tmp.idInternal;
		}

		/// <summary>
		/// Logs the server status and reports a fixed error code; no model state changes.
		/// </summary>
		private void GameStartErrorHandler(ResponseDto dto)
		{
			BattleStartFailedResponseDto tmp = dto as BattleStartFailedResponseDto;
			Debug.LogError($"[BattleController] GameStartError: {tmp.status}");
			_errorHandler.HandleError(E_ErrorCode.BattleStartError);
		}

		/// <summary>
		/// Flop, turn and river share one pattern: take the bank from the response, merge the new
		/// board cards by position, set the stage, then reset per-stage bets.
		/// </summary>
		private void FlopHandler(ResponseDto r)
		{
			FlopResponseDto tmp = r as FlopResponseDto;

			bank = tmp.bank;
			AddCardToCollection(boardCards, tmp.cardFirst);
			AddCardToCollection(boardCards, tmp.cardSecond);
			AddCardToCollection(boardCards, tmp.cardThird);

			battleState = EBattleState.Flop;

			UpdateBlinds(tmp.bigBlind, tmp.bigBlind);

			AfterDealStateChangeHandler();
		}

		private void TurnHandler(ResponseDto r)
		{
			TurnResponseDto tmp = r as TurnResponseDto;

			bank = tmp.bank;
			AddCardToCollection(boardCards, tmp.card);

			battleState = EBattleState.Turn;

			UpdateBlinds(tmp.bigBlind, tmp.bigBlind);

			AfterDealStateChangeHandler();
		}

		private void RiverHandler(ResponseDto r)
		{
			RiverResponseDto tmp = r as RiverResponseDto; 
			bank = tmp.bank;
			AddCardToCollection(boardCards, tmp.card);

			battleState = EBattleState.River;

			UpdateBlinds(tmp.bigBlind, tmp.bigBlind);

			AfterDealStateChangeHandler();
		}

		/// <summary>
		/// The stage is set before the revealed cards and money changes are applied, and bets are
		/// reset last, as for the other stages.
		/// </summary>
		private void ShowdownHandler(ResponseDto r)
		{
			ShowdownResponseDto tmp = r as ShowdownResponseDto;

			battleState = EBattleState.Showdown;

			ApplyCardsStateImpact(tmp.cardsImpact);
			ChangePlayersBattleData(tmp.playersImpact);

			AfterDealStateChangeHandler();
		}

		/// <summary>
		/// Unlike a stage deal, an extra board card neither changes the stage nor resets bets.
		/// </summary>
		private void AdditionalCardHandler(ResponseDto r)
		{
			AdditionalCardResponseDto tmp = r as AdditionalCardResponseDto; 

			AddCardToCollection(boardCards, tmp.card);
			OnDealAdditionalCards.Fire();
		}

		/// <summary>
		/// Runs at each stage boundary so both players' bets start fresh for the new street; user
		/// and rival must be set.
		/// </summary>
		private void AfterDealStateChangeHandler()
		{
			user.ResetBetAfterStageChange();
			rival.ResetBetAfterStageChange();

			OnAfterDealStageChange.Fire();
		}

		private void BattleCardsCombinationHandler(ResponseDto r)
		{
			BattleCardsCombinationDto tmp = r as BattleCardsCombinationDto;
			OnBattleCardsCombination.Fire(tmp.data);
		}

		private void BattleAnimationsHandler(ResponseDto r)
		{
			BattleAnimationsResponseDto tmp = r as BattleAnimationsResponseDto;
			OnBattleAnimations.Fire(tmp.animData);
		}

		private void RoundFinishHandler(ResponseDto r)
		{
			BattleRoundFinishResponseDto tmp = r as BattleRoundFinishResponseDto;
			OnRoundFinished.Fire(tmp.data);
		}

		/// <summary>
		/// Completed makes isCurrentBattleFinished true even after the proxy no longer holds the
		/// command.
		/// </summary>
		private void BattleFinishHandler(ResponseDto r)
		{
			BattleFinishedResponseDto tmp = r as BattleFinishedResponseDto; 
			battleState = EBattleState.Completed;
			OnBattleFinished.Fire(tmp.finishBattleData);
		}

		private void UserGiveupHandler(ResponseDto r)
		{
			UserGiveupResponseDto tmp = r as UserGiveupResponseDto;
			OnUserGiveup.Fire(tmp.userId);
		}

		/// <summary>
		/// Check and fold carry no amount, so they report 0 and leave cash and bets untouched.
		/// </summary>
		private void UserCheckHandler(ResponseDto data)
		{
			CheckResponseDto tmp = data as CheckResponseDto;
			OnPokerAction.Fire(tmp.userId, 0, PlayerAction.EActionType.Check);
		}

		/// <summary>
		/// Call, raise and all-in fire OnPokerAction before the bet is applied, so its listeners
		/// still see the player's cash from before the action.
		/// </summary>
		private void UserCallHandler(ResponseDto data)
		{
			CallResponseDto tmp = data as CallResponseDto;
			OnPokerAction.Fire(tmp.userId, tmp.betAmount, PlayerAction.EActionType.Call);

			OnBetsChanged(tmp.userId, tmp.userCash, tmp.betAmount);
		}

		private void UserRaiseHandler(ResponseDto data)
		{
			RaiseResponseDto tmp = data as RaiseResponseDto;
			OnPokerAction.Fire(tmp.userId, tmp.betAmount, PlayerAction.EActionType.Raise);

			OnBetsChanged(tmp.userId, tmp.userCash, tmp.betAmount);
		}

		private void UserFoldHandler(ResponseDto data)
		{
			FoldResponseDto tmp = data as FoldResponseDto;
			OnPokerAction.Fire(tmp.userId, 0, PlayerAction.EActionType.Fold);
		}

		private void UserAllInHandler(ResponseDto data)
		{
			AllInResponseDto tmp = data as AllInResponseDto;
			OnPokerAction.Fire(tmp.userId, tmp.betAmount, PlayerAction.EActionType.AllIn);

			OnBetsChanged(tmp.userId, tmp.userCash, tmp.betAmount);
		}

		private void AbilityAppliedHandler(ResponseDto data)
		{
			var tmp = data as AbilityAppliedResponseDto;
			ApplyCardsStateImpact(tmp.abilityImpact);
			ChangePlayersBattleData(tmp.playersImpact);

			OnAbilityAppliedByPlayer.Fire(tmp.appliedAbilityData);

			// A winner prediction is raised only when it is non-empty, and a combination
			// prediction only when it is not Undefined. Most abilities raise neither.
			if (tmp.predictedWinners != null && tmp.predictedWinners.Length > 0)
			{
				OnWinPrediction.Fire(tmp.predictedWinners);
			}

			if (tmp.predictedCombination != ECombination.Undefined)
			{
				OnCombinationPrediction.Fire(tmp.predictedCombination);
			}
		}

		/// <summary>
		/// Merges cards by position. A user entry is keyed by player id; any key not equal to
		/// user.id is written into the rival's cards. Example: board holds positions 0 to 2 and the
		/// impact has position 3, so it is appended.
		/// </summary>
		private void ApplyCardsStateImpact(CardsStateImpact state)
		{
			if (state.boardCards.Length > 0)
			{
				for (int i = 0; i < state.boardCards.Length; i++)
				{
					AddCardToCollection(boardCards, state.boardCards[i]);
				}
			}

			if (state.usersCards.Count > 0)
			{
				foreach (KeyValuePair<int, AdvancedCard[]> keyValuePair in state.usersCards)
				{
					IList<AdvancedCard> cardsList = keyValuePair.Key == user.id ? user.cards : rival.cards;

					for (int i = 0; i < keyValuePair.Value.Length; i++)
					{
						AddCardToCollection(cardsList, keyValuePair.Value[i]);
					}
				}
			}
		}
		
		/// <summary>
		/// Money and current bet are always applied; the bank changes only when bankValue is
		/// present and mana only when manaValue is present. Any impact id other than user.id
		/// updates the rival.
		/// </summary>
		private void ChangePlayersBattleData(PlayersImpact playersImpact)
		{
			if (playersImpact.bankValue != null)
			{
				bank = playersImpact.bankValue.Value;
			}

			for (var i = 0; i < playersImpact.playerImpact.Length; i++)
			{
				PlayerStateImpact impact = playersImpact.playerImpact[i];
				PlayerBattleData changedPlayer = impact.id == user.id ? user : rival;

				changedPlayer.OnBetChanged(impact.moneyValue, impact.currentBet);

				if (impact.manaValue != null)
				{
					changedPlayer.OnManaValueChanged(impact.manaValue.Value);
				}
			}
		}

		/// <summary>
		/// Replaces the first card with the same position or appends. Example: positions 0, 1, 2
		/// with an incoming card at 1 replaces index 1; an incoming card at 4 is added as the
		/// fourth element.
		/// </summary>
		private static void AddCardToCollection(IList<AdvancedCard> cards, AdvancedCard cardToAdd)
		{
			for (int i = 0, cardsCount = cards.Count; i < cardsCount; i++)
			{
				if (cards[i].position == cardToAdd.position)
				{
					cards[i] = cardToAdd;
					return;
				}
			}

			cards.Add(cardToAdd);
		}

		private void ReadyUsersCounterChangedHandler(ResponseDto data)
		{
			BattleReadyUsersResponseDto tmp = data as BattleReadyUsersResponseDto;
			OnPlayersReadyStateChanged.Fire(tmp.states);
		}

		private void AbilityConfirmationRequestHandler(ResponseDto data)
		{
			AbilityConfirmResponseDto tmp = data as AbilityConfirmResponseDto;

			if (tmp == null)
			{
				return;
			}

			OnAbilityConfirmationRequested.Fire(tmp.ability, tmp.confirmationParams);
		}

		/// <summary>
		/// A pending confirmation takes precedence: when it is present the action and ability lists
		/// are not updated. Each inner handler returns early if its part is missing or of another
		/// type.
		/// </summary>
		private void CompositeActionsDataHandler(ResponseDto data)
		{
			var tmp = data as DoActionCompositeResponseDto;

			if (tmp == null)
			{
				return;
			}

			if (tmp.abilitiesToConfirmData != null)
			{
				AbilityConfirmationRequestHandler(tmp.abilitiesToConfirmData);
			}
			else
			{
				PlayersActionUpdateHandler(tmp.availableActionsData);
				GameAvailableAbilitiesHandler(tmp.availableAbilitiesData);
			}
		}

		/// <summary>
		/// Applies the new cash and bet before OnBetsChange fires, so listeners read updated
		/// values.
		/// </summary>
		private void OnBetsChanged(int userId, int cashAmount, int? betAmount)
		{
			SetBet(userId, cashAmount, betAmount);
			OnBetsChange.Fire();
		}

		/// <summary>
		/// Sets the player's cash and bet to the values returned by the server, then forwards the
		/// same data.
		/// </summary>
		private void OnBetReturnHandler(ResponseDto data)
		{
			var tmp = data as BetReturnResponseDto;
			SetBet(tmp.data.userId, tmp.data.cash, tmp.data.currentBet);

			OnBetReturn.Fire(tmp.data);
		}

		/// <summary>
		/// Updates the bank and the player's cash but passes null for the bet, leaving what that
		/// means to PlayerBattleData.OnBetChanged.
		/// </summary>
		private void OnBankReturnHandler(ResponseDto data)
		{
			var tmp = data as BankReturnResponseDto;
			bank = tmp.data.bank;
			SetBet(tmp.data.userId, tmp.data.cash, null);

			OnBankReturn.Fire(tmp.data);
		}

		/// <summary>
		/// Shared by GameState and GameNewRound; the response's type decides whether listeners get
		/// OnNewRound or OnGlobalStateUpdated after the same full refresh.
		/// </summary>
		private void OnAllGameStateUpdated(ResponseDto data)
		{
			GetGameStateResponseDto tmp = data as GetGameStateResponseDto;

			GetGameStateHandler(tmp);

			if (tmp.type == EClientCommand.GameNewRound)
			{
				OnNewRound.Fire();
			}
			else
			{
				OnGlobalStateUpdated.Fire();
			}
		}

		/// <summary>
		/// The hero is looked up from the acting player's heroId before the impacts are applied;
		/// any id other than user.id is taken as the rival.
		/// </summary>
		private void HeroAbilityAppliedHandler(ResponseDto data)
		{
			var tmp = data as HeroAbilityAppliedResponseDto;

			var playerData = tmp.userId == user.id ? user : rival;
			Hero appliedHero = _gameDataController.GetHeroById(playerData.heroId);
			ChangePlayersBattleData(tmp.playersImpact);

			OnHeroAbilityApplied.Fire(new AppliedHeroAbilityData(playerData.id, appliedHero));
		}

		/// <summary>
		/// The specials array is replaced whole on each update.
		/// </summary>
		private void SpecialEventsHandler(ResponseDto data)
		{
			var tmp = data as SpecialsResponseDto;
			playerSpecials = tmp.playerSpecials;

			OnPlayerSpecialsUpdated.Fire();
		}

		/// <summary>
		/// Timer state is passed to the owned timing controller, which callers reach through
		/// timingController.
		/// </summary>
		private void TimingStateHandler(ResponseDto data)
		{
			var tmp = data as TimersResponseDto;
			_timingController.UpdateState(tmp.timingState);
		}

		private void OnHistoryRestoreHandler(ResponseDto data)
		{
			var tmp = data as BattleHistoryResponseDto;
			OnHistoryRestored.Fire(tmp.elements);
		}

		private void ActionTimeoutHandler(ResponseDto data)
		{
			OnActionTimeout.Fire();
		}

		/// <summary>
		/// Hints not marked valid are dropped silently.
		/// </summary>
		private void BattleHintHandler(ResponseDto data)
		{
			var tmp = data as GameHintResponseDto;
			if (tmp.isValid)
			{
				OnBattleHint.Fire(tmp.hintData);
			}
		}

		/// <summary>
		/// Any id other than _currentUserId updates the rival.
		/// </summary>
		private void SetBet(int userId, int cashAmount, int? betAmount)
		{
			if (_currentUserId == userId)
			{
				user.OnBetChanged(cashAmount, betAmount);
			}
			else
			{
				rival.OnBetChanged(cashAmount, betAmount);
			}
		}

		/// <summary>
		/// The two start commands are registered on the dispatcher, all others on the proxy.
		/// GameState and GameNewRound share one handler, as do GameReadyUsers and
		/// GameBeforeDealReadyUsers.
		/// </summary>
		private void RegisterCommandsHandler()
		{
			_dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.GameStartSuccessfull, GameStartSuccessfullHandler);
			_dispatcher.commandRegistrator.RegisterCommandHandler(EClientCommand.GameStartError, GameStartErrorHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameStageFlop, FlopHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameStageTurn, TurnHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameHint, BattleHintHandler);
			
			_commandProxy.RegisterCommandHandler(EClientCommand.GameStageRiver, RiverHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameStageShowdown, ShowdownHandler);
			
			_commandProxy.RegisterCommandHandler(EClientCommand.UserGiveup, UserGiveupHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameTimers, TimingStateHandler);
			
			_commandProxy.RegisterCommandHandler(EClientCommand.GameFinish, BattleFinishHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameDealCards, DealCardsHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameCardsUsersShow, ShowCardsHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameActionFold, UserFoldHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameActionCall, UserCallHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameState, OnAllGameStateUpdated);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameBetReturn, OnBetReturnHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameActionAllIn, UserAllInHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameActionRaise, UserRaiseHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameActionCheck, UserCheckHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameBankReturn, OnBankReturnHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameNewRound, OnAllGameStateUpdated);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameRoundFinish, RoundFinishHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameCardsCombination, BattleCardsCombinationHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameAnimations, BattleAnimationsHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameSpecialEvents, SpecialEventsHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameActionTimeout, ActionTimeoutHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameAbilityApplied, AbilityAppliedHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameAdditionalCard, AdditionalCardHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameHistory, OnHistoryRestoreHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.DoActionAbility, GameAvailableAbilitiesHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.DoActionComposite, CompositeActionsDataHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameReadyUsers, ReadyUsersCounterChangedHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameAvailableActions, PlayersActionUpdateHandler);
			_commandProxy.RegisterCommandHandler(EClientCommand.GameHeroAbilityApplied, HeroAbilityAppliedHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameAbilityToConfirm, AbilityConfirmationRequestHandler);

			_commandProxy.RegisterCommandHandler(EClientCommand.GameBeforeDealReadyUsers, ReadyUsersCounterChangedHandler);
		}
	}
}
