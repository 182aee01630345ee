/*
 * Drives the battle scene's presentation by turning battle-controller events into an ordered queue
 * of UI commands. Start wires the shared services, subscribes every handler and only then starts a
 * response handler. That handler feeds pending battle responses into the controller one at a time
 * while the UI queue is empty, and each response raises events whose handlers enqueue view
 * commands, so visuals play in response order. Views are initialized lazily on the first global
 * state update and share one card keeper. Interactive stages (turns, before-deal, confirmations,
 * timeouts) go through a separate user-action controller instead of the queue, and OnDestroy
 * unsubscribes and resets everything.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Actions;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.Model.Battle.Money;
using CasualPoker.Model.Battle.Specials;
using CasualPoker.View.Command;
using CasualPoker.View.Command.UiCommands;
using CasualPoker.View.Command.UserActionCommands;
using CasualPoker.View.GameLoading.Scene;
using CasualPoker.View.SceneViews.Battle.Abilities;
using CasualPoker.View.SceneViews.Battle.Beforedeal;
using CasualPoker.View.SceneViews.Battle.Blinds;
using CasualPoker.View.SceneViews.Battle.Buttons;
using CasualPoker.View.SceneViews.Battle.Cards;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.ChooseCards;
using CasualPoker.View.SceneViews.Battle.Combinations;
using CasualPoker.View.SceneViews.Battle.Emoji;
using CasualPoker.View.SceneViews.Battle.History;
using CasualPoker.View.SceneViews.Battle.ManaAnim;
using CasualPoker.View.SceneViews.Battle.Money;
using CasualPoker.View.SceneViews.Battle.Showdown;
using CasualPoker.View.SceneViews.Battle.Specials;
using CasualPoker.View.SceneViews.Battle.Timing;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    /// <summary>
    /// Implements BattleUIQueue through AddUICommand, so collaborators handed this object, such as
    /// the ability animation factory, enqueue into the same queue as the scene's own handlers.
    /// Nothing in this class assigns the public fields, so they must be set as scene references in
    /// the Unity inspector.
    /// </summary>
    public class BattleSceneLogic : MonoBehaviour, BattleUIQueue
    {
        public UILabel battleId;
        public BankView bank;
        public BoardView board;
        public BlindsView blinds;
        public UIPanel actionPanel;
        public PlayerInfoView userInfo;
        public PlayerInfoView rivalInfo;
        public HandsController usersHand;
        public BDMainView beforeDealView;
        public HandsController rivalsHand;
        public DealerCapView dealerCapView;
        public BetsController betsController;
        public RemoveSuitView removeSuitView;
        public GameObject usersTurnHighllight;
        public EmojiController emojiController;
        public GameObject rivalsTurnHighllight;
        public TimerViewManager timerViewManager;
        public RoundWinnerPopUp roundWinnerPopup;
        public BlindsChangeView blindsChangeView;
        public HeroAbilityIcon userHeroAbilityIcon;
        public HeroAbilityIcon rivalHeroAbilityIcon;
        public UserActionButtons userActionButtons;
        public TableViewMediator tableViewMediator;
        public PlayerSpecialsView userSpecialsView;
        public CardAnimationHelper cardAnimManager;
        public HistoryController historyController;
        public UserPokerActionsView userActionsView;
        public BattleFlyController manaFlyController;
        public OpponentActionView opponentActionView;
        public PlayerSpecialsView opponentSpecialsView;
        public SceneBundlesController bundlesController;
        public BAAnimationContext abilitiesAnimationContext;
        public AbilityApplicationMessageView abilityMessageView;
        public AbilitiesConfirmationView abilitiesConfirmationView;
        public BattleShowCombinationController showCombinationController;

        private UserActionCommandsController _userActionController;
        private BattleSceneResponseHandler _responseHandler;
        private CommandsQueueController _uiQueueController;
        private IGameDataController _gameDataController;
        private IBattleController _battleController;
        private MenuController _menuController;
        /// <summary>
        /// Closer for the wait window opened by SendGiveup. DisableScreenBlocker invokes it when
        /// the battle-finished command calls back, and it stays null if the player never gave up.
        /// </summary>
        private Action _giveupBlocker;
        /// <summary>
        /// Created once in Start and handed to the timer view manager in InitViews.
        /// </summary>
        private MultipleLock _showTimerLock;
        private RequestSender _reqSender;

        private CardKeeper _cardKeeper;
        /// <summary>
        /// Set through the bank-update callback and cleared at round start and round finish. While
        /// true, dealer-cap and player-info updates are skipped; it is read when those commands are
        /// enqueued, not when they run.
        /// </summary>
        private bool _isAllnMode;
        /// <summary>
        /// The user's battle count, captured in Start and passed to the finish command, the
        /// combination controller and the emoji controller.
        /// </summary>
        private int _battleCount;

        /// <summary>
        /// Only InitViews creates the card keeper, so a non-null keeper doubles as the
        /// views-initialized flag.
        /// </summary>
        private bool _viewsInited => _cardKeeper != null;

        /// <summary>
        /// True only in the four betting streets, Preflop through River. In any other state,
        /// including BeforeDeal, bets are hidden in the player info and bet views.
        /// </summary>
        private bool _showBets
        {
            get
            {
                switch (_battleController.battleState)
                {
                    case EBattleState.Preflop:
                    case EBattleState.Flop:
                    case EBattleState.Turn:
                    case EBattleState.River:
                        return true;
                }

                return false;
            }
        }

        public UserActionCommandsController userActionController
        {
            get { return _userActionController; }
        }

        /// <summary>
        /// Order matters: InitCallbacks subscribes the handlers before _responseHandler.Start,
        /// because Start immediately processes any responses already waiting, and their events
        /// would otherwise reach no handler. The user-action controller and the response handler
        /// share the one queue created here.
        /// </summary>
        private void Start()
        {
            Debug.Log("BattleSceneLogic.Start");

            var mc = Singleton<MainViewController>.instance.mainLogicController;

            // Seeds the last viewed money with the user's current balance on entering the scene.
            Singleton<MainViewController>.instance.lastViewedMoney.SetValue(mc.userController.moneyController.money);
            _reqSender = mc.requestSender;
            _battleController = mc.battleController;
            _gameDataController = mc.gameDataController;
            _battleCount = mc.userController.user.battleCount;
            // The menu controller receives the back-button controller, the action buttons and
            // SendGiveup as its callback.
            _menuController = new MenuController(
                ResourceSingletonBehaviour<Permanent.PermanentViewManager>.instance.backButtonController,
                userActionButtons,
                SendGiveup);
            _showTimerLock = new MultipleLock();

            _uiQueueController = new CommandsQueueController();
            _userActionController = new UserActionCommandsController(_uiQueueController, _battleController);
            _responseHandler = new BattleSceneResponseHandler(_uiQueueController, _battleController);

            InitCallbacks();

            _responseHandler.Start();
            
            bundlesController.StartLoading();
            MarkAllHandAbilitiesAsViewed(mc);
        }

        /// <summary>
        /// BattleUIQueue entry point; the command goes behind anything already enqueued in the
        /// shared queue.
        /// </summary>
        public void AddUICommand(BaseUiCommand c)
        {
            _uiQueueController.AddCommand(c);
        }

        /// <summary>
        /// Response handling stops first so no further responses are processed, then pending UI
        /// commands are cleared, the menu is disposed and all battle-controller events are
        /// detached.
        /// </summary>
        private void OnDestroy()
        {
            _responseHandler.Dispose();
            _uiQueueController.Reset();
            _menuController.Dispose();

            ClearCallbacks();
        }

        /// <summary>
        /// Shows a blocking wait window and keeps its closer before sending the give-up request.
        /// The window stays up until DisableScreenBlocker runs from the battle-finished command.
        /// </summary>
        public void SendGiveup()
        {
            _giveupBlocker = WaitWindow.Show();
            _reqSender.SendGiveup();
        }

        /// <summary>
        /// Deal sequence in queue order: wait for any before-deal ability animation, then for
        /// ability animations, switch the deal-stage view, then refresh bank, player info and bets,
        /// and reveal cards while waiting for their animations.
        /// </summary>
        private void AddDealCardsEvent()
        {
            _uiQueueController.AddCommand(new WaitForBeforeDealAbility(abilitiesAnimationContext.animManager));
            _uiQueueController.AddCommand(new WaitForAbilityAnimation(abilitiesAnimationContext.animManager));
            AddSwitchDealStateCommand();
            AddAfterDealStateUpdatedEvent();
        }

        private void AddSwitchDealStateCommand()
        {
            _uiQueueController.AddCommand(new SwitchDealStateCommand(this, _battleController));
        }

        private void AddShowCardsCommand()
        {
            _uiQueueController.AddCommand(new ShowCardsCommand(this, _battleController));
            _uiQueueController.AddCommand(new WaitForCardAnimationsCommand(cardAnimManager.activeAnimations));
        }

        /// <summary>
        /// Round start clears all-in mode through a queued command, so the flag changes in queue
        /// order. It then rebuilds the table exactly as a global state update does.
        /// </summary>
        private void AddNewRoundEvent()
        {
            _uiQueueController.AddCommand(new SingleCallbackInstantBattleCommand(this, DisableAllInMode));

            GlobalStateUpdatedHandler();
        }

        /// <summary>
        /// Rebuilds the scene from the controller's current state; the first call also creates the
        /// views.
        /// </summary>
        private void GlobalStateUpdatedHandler()
        {
            if (!_viewsInited)
            {
                InitViews();
            }

            // The label joins the internal id and the round with a dot, e.g. id 1207 and round 3
            // give "1207.3".
            battleId.text =
                $"{BattleController.lastBattleInternalId}.{BattleController.lastBattleRound}";

            // Views are reset before any update commands so that later commands draw onto a clean
            // table.
            _uiQueueController.AddCommand(new ResetViewsCommand(this, _battleController.battleMode));

            // Before the deal, the table and blinds are shown and the before-deal stage starts.
            // Any other state updates the blinds and replays the deal sequence, which also reveals
            // the cards.
            switch (_battleController.battleState)
            {
                case EBattleState.BeforeDeal:
                    AddUpdateTableCommands();
                    _uiQueueController.AddCommand(new WaitForCardAnimationsCommand(cardAnimManager.activeAnimations));
                    _uiQueueController.AddCommand(
                        new UpdateBlindsCommand(this, _battleController.smallBlind, _battleController.bigBlind));
                    AddBeforeDealCommands();
                    break;

                default:
                    _uiQueueController.AddCommand(
                        new UpdateBlindsCommand(this, _battleController.smallBlind, _battleController.bigBlind));
                    AddDealCardsEvent();
                    break;
            }
        }

        /// <summary>
        /// On the user's turn, the interactive stage runs through the user-action controller and
        /// waits for either a poker action or an ability action. The turn-indicator update is
        /// enqueued on every call, including the rival's turn.
        /// </summary>
        private void AddPlayerActionsChangeCommands()
        {
            if (_battleController.isUsersTurn)
            {
                var pokerAction = new WaitForPokerActionCommand(_battleController.timingController, _reqSender, this);
                var abilityAction = new WaitForAbilityActionCommand(_battleController, _reqSender, this);
                _userActionController.ExecuteCommand(new UserTurnCommand(pokerAction, abilityAction));
            }

            AddUpdatePlayersTurnCommand();
        }

        /// <summary>
        /// normalBattleMode is true for the same four betting states as _showBets.
        /// </summary>
        private void AddUpdatePlayersTurnCommand()
        {
            bool normalBattleMode = false;
            switch (_battleController.battleState)
            {
                case EBattleState.Preflop:
                case EBattleState.Flop:
                case EBattleState.Turn:
                case EBattleState.River:
                    normalBattleMode = true;
                    break;
            }

            // The action view data is built from the controller state at enqueue time and does not
            // wait until the command runs.
            var actionData = ActionsViewData.CreateFromState(_battleController);
            _uiQueueController.AddCommand(new UpdatePlayersTurnCommand(
                this,
                normalBattleMode,
                _battleController.isUsersTurn,
                actionData));
        }

        private void AddUpdateAbilitiesHandCommand()
        {
            _uiQueueController.AddCommand(new UpdateAbilitiesHandCommand(this, _battleController.availablePlayerAbilities));
        }

        private void AddAfterDealStateUpdatedEvent()
        {
            AddUpdateTableCommands();
            AddShowCardsCommand();
        }

        /// <summary>
        /// The finish command gets the main view controller's FinishBattle and DisableScreenBlocker
        /// as callbacks, so a pending give-up wait window closes when the command calls the latter.
        /// </summary>
        private void AddBattleFinishedEvent(FinishBattleData finishBattleData)
        {
            _uiQueueController.AddCommand(
                new BattleFinishedCommand(
                    finishBattleData,
                    _battleController,
                    _gameDataController,
                    _battleCount,
                    Singleton<MainViewController>.instance.FinishBattle,
                    DisableScreenBlocker));
        }

        /// <summary>
        /// Round end in queue order: leave all-in mode, lock the history, clear the combination
        /// highlight by passing null data, and play the round result. Then wait for card
        /// animations, append the round to history, move the bets when there is a single winner,
        /// and unlock the history.
        /// </summary>
        private void AddRoundFinishedEvent(FinishRoundData data)
        {
            _uiQueueController.AddCommand(new SingleCallbackInstantBattleCommand(this, DisableAllInMode));
            _uiQueueController.AddCommand(new LockHistoryCommand(historyController, true));
            _uiQueueController.AddCommand(new BattleCardsCombinationUiCommand(_cardKeeper, null));
            _uiQueueController.AddCommand(new RoundFinishedCommand(_battleController, this, data));
            _uiQueueController.AddCommand(new WaitForCardAnimationsCommand(cardAnimManager.activeAnimations));
            _uiQueueController.AddCommand(new AddHistoryRoundCommand(_battleController, historyController, data));
            // Bets move only when there is exactly one winner; with two winners or with none, no
            // move is queued. The flag tells whether that winner is the user.
            if (data.winners.Length == 1)
            {
                _uiQueueController.AddCommand(
                    new MoveBetsToWinnerCommand(this, data.winners[0].id == _battleController.user.id));
            }

            _uiQueueController.AddCommand(new LockHistoryCommand(historyController, false));
        }

        /// <summary>
        /// Only the deal-state view switch is queued; the before-deal interaction itself runs
        /// through the user-action controller.
        /// </summary>
        private void AddBeforeDealCommands()
        {
            AddSwitchDealStateCommand();
            _userActionController.ExecuteCommand(new BeforeDealStageCommand(_reqSender, _battleController, this));
        }

        /// <summary>
        /// Confirmation requests bypass the UI queue and go straight to the user-action controller,
        /// together with the ability, its parameters and the request sender.
        /// </summary>
        private void AddAbilityConfirmationEvent(
            AbilityData abilityDataToConfirm,
            BaseInConfirmationParams confirmationParams)
        {
            _userActionController.ExecuteCommand(
                new AbilityConfirmationCommand(
                    abilityDataToConfirm,
                    confirmationParams,
                    this,
                    _battleController,
                    _reqSender));
        }

        /// <summary>
        /// Reads the controller's user, rival and timing controller, and runs from the first global
        /// state update rather than from Start.
        /// </summary>
        private void InitViews()
        {
            Debug.Log("InitViews");

            // One card keeper is shared by the popup, the board, both hands, the confirmation
            // view, the combination controller and later card and animation commands.
            _cardKeeper = new CardKeeper();
            // The card animation helper is initialized before the board and hands that receive it.
            cardAnimManager.Init();
            manaFlyController.Init();
            roundWinnerPopup.Init(_cardKeeper);
            board.Init(_cardKeeper, cardAnimManager, ECardPlace.Board);
            usersHand.Init(_cardKeeper, cardAnimManager, ECardPlace.User);
            rivalsHand.Init(_cardKeeper, cardAnimManager, ECardPlace.Opponent);
            beforeDealView.Init();
            betsController.Init();
            userHeroAbilityIcon.Init(_gameDataController, _battleController.user.heroId);
            rivalHeroAbilityIcon.Init(_gameDataController, _battleController.rival.heroId);
            // The animation context takes the before-deal view's two apply targets and the message
            // view, and is then handed to the history controller.
            abilitiesAnimationContext.Init(
                beforeDealView.userApplyTarget,
                beforeDealView.opponentApplyTarget,
                abilityMessageView);
            historyController.Init(
                abilitiesAnimationContext,
                roundWinnerPopup,
                _gameDataController,
                _battleController);
            timerViewManager.Init(_battleController.timingController, _showTimerLock, actionPanel.cachedTransform);
            abilitiesConfirmationView.Init(_cardKeeper);

            userInfo.Init(_battleController.user, _gameDataController);
            rivalInfo.Init(_battleController.rival, _gameDataController);
            opponentActionView.Init(_battleController.rival.id);
            userActionsView.Init(abilityMessageView);
            userSpecialsView.Init(removeSuitView);
            abilityMessageView.Init();
            opponentSpecialsView.Init(removeSuitView);
            MainController mc = Singleton<MainViewController>.instance.mainLogicController;
            showCombinationController.Init(_battleController, _battleCount, _cardKeeper);

            // The emoji mute state is reset before the emoji controller is set up for this battle.
            EmojiSelectionList.ResetIsMuted();
            emojiController.Init(
                mc.proxyController,
                _battleController.battleMode,
                _battleCount,
                _battleController.rival.id);
        }

        /// <summary>
        /// Nothing is enqueued when specials are null or empty. Each entry goes to the user's view
        /// when its player id matches the user's and to the opponent's view otherwise, giving one
        /// command per entry.
        /// </summary>
        private void OnPlayerSpecialsUpdated()
        {
            PlayerSpecials[] specials = _battleController.playerSpecials;
            if (specials == null || specials.Length == 0)
            {
                return;
            }

            foreach (var pSpec in specials)
            {
                bool isUser = pSpec.playerId == _battleController.user.id;
                var view = isUser ? userSpecialsView : opponentSpecialsView;
                _uiQueueController.AddCommand(new UpdatePlayerSpecialsCommand(view, pSpec.specials));
            }
        }

        /// <summary>
        /// Table refresh in order: bank, then dealer cap and both player panels (skipped in all-in
        /// mode), then bets.
        /// </summary>
        private void AddUpdateTableCommands()
        {
            // The flag is true only when neither player has a bet: user 0 and rival 0 give true,
            // user 0 and rival 50 give false. EnableAllInMode is handed to the command as its
            // callback for entering all-in mode.
            _uiQueueController.AddCommand(
                new UpdateBankCommand(
                    this,
                    _battleController.bank,
                    _battleController.user.bet == 0 && _battleController.rival.bet == 0,
                    EnableAllInMode));

            AddUpdatePlayerInfoCommands();
            AddUpdateBetsCommand();
        }

        /// <summary>
        /// After an ability is applied, the table is refreshed and, once past BeforeDeal, the cards
        /// are shown again.
        /// </summary>
        private void OnAbilityApplied(AppliedAbilityData abilityData)
        {
            AddUpdateTableCommands();

            if (_battleController.battleState != EBattleState.BeforeDeal)
            {
                AddShowCardsCommand();
            }

            // The error text is shown directly on the view rather than queued, so it can appear
            // before the queued table and card commands run.
            if (abilityData.error != null)
            {
                abilityMessageView.ShowMessage(abilityData.error.msg);
            }
        }

        /// <summary>
        /// In all-in mode, the dealer cap and both player panels are left unchanged; the check
        /// happens at enqueue time.
        /// </summary>
        private void AddUpdatePlayerInfoCommands()
        {
            if (_isAllnMode == true)
            {
                return;
            }

            AddUpdateDealerCapCommand();
            AddUpdatePlayerInfoCommand(true);
            AddUpdatePlayerInfoCommand(false);
        }

        private void AddUpdatePlayerInfoCommand(bool isUser)
        {
            PlayerInfoView view = isUser ? userInfo : rivalInfo;
            PlayerBattleData data = isUser ? _battleController.user : _battleController.rival;
            _uiQueueController.AddCommand(new UpdatePlayerInfoCommand(view, data, _showBets));
        }

        /// <summary>
        /// The flag is true when the user is the dealer.
        /// </summary>
        private void AddUpdateDealerCapCommand()
        {
            _uiQueueController.AddCommand(
                new UpdateDealerCapCommand(dealerCapView, _battleController.user.id == _battleController.dealerId));
        }

        private void AddUpdateBetsCommand()
        {
            _uiQueueController.AddCommand(
                new UpdateBetsCommand(this, _battleController.user.bet, _battleController.rival.bet, _showBets));
        }

        /// <summary>
        /// Bet changes update the player panels and bet views but not the bank.
        /// </summary>
        private void OnBetsChange()
        {
            AddUpdatePlayerInfoCommands();
            AddUpdateBetsCommand();
        }

        /// <summary>
        /// Both bet returns and bank returns fall back to a full table refresh.
        /// </summary>
        private void OnBetReturn(BetReturnData data)
        {
            Debug.LogWarning("#TODO# Handle bet return (Add animation)");
            AddUpdateTableCommands();
        }

        private void OnBankReturn(BankReturnData data)
        {
            Debug.LogWarning("#TODO# Handle bank return (Add animation)");
            AddUpdateTableCommands();
        }

        private void OnHeroAbilityApplied(AppliedHeroAbilityData ahad)
        {
            AddUpdateTableCommands();
        }

        /// <summary>
        /// Queues the ready marks for both players.
        /// </summary>
        private void PlayersReadyStateHandler(ReadyUsersState state)
        {
            _uiQueueController.AddCommand(
                new UpdateReadyPlayersCommand(this, state.isUserReady, state.isRivalReady));
        }

        /// <summary>
        /// Timeouts go to the user-action controller, which runs the interactive stages, and not to
        /// the UI queue.
        /// </summary>
        private void ActionTimeoutHandler()
        {
            _userActionController.HandleTimeout();
        }

        private void RunWinPrediction(int[] winners)
        {
            _uiQueueController.AddCommand(
                new WinPredictionCommand(_battleController, this, winners));
        }

        private void OnCombinationPrediction(ECombination combination)
        {
            _uiQueueController.AddCommand(new CombinationPredictionCommand(this, combination));
        }

        /// <summary>
        /// Players are told apart only by the rival's id; any other id is treated as the user.
        /// </summary>
        private void OnPokerAction(int playerId, int moneyAmount, PlayerAction.EActionType action)
        {
            bool isRival = _battleController.rival.id == playerId;

            // Running card animations must finish before any visuals for this action.
            _uiQueueController.AddCommand(new WaitForCardAnimationsCommand(cardAnimManager.activeAnimations));

            if (isRival)
            {
                // Only the rival's action is shown on the opponent view. The flag is true when
                // either player has a bet above zero.
                _uiQueueController.AddCommand(
                    new ShowOpponentActionCommand(
                        opponentActionView,
                        playerId,
                        _battleController.user.bet > 0 || _battleController.rival.bet > 0,
                        action));
            }

            // A fold hides the folding player's hand cards; the sound command is queued for every
            // action type.
            if (action == PlayerAction.EActionType.Fold)
            {
                HandsController handsController = isRival ? rivalsHand : usersHand;
                _uiQueueController.AddCommand(new HideHandCardsCommand(handsController));
            }

            _uiQueueController.AddCommand(new PlayPokerActionSoundCommand(action));
        }

        private void BattleCardsCombinationHandler(BattleCardsCombinationData data)
        {
            _uiQueueController.AddCommand(new BattleCardsCombinationUiCommand(_cardKeeper, data));
        }

        /// <summary>
        /// The ability animation factory enqueues its commands first, through this object's
        /// AddUICommand. After them come the mana and card animation command and then a wait for
        /// card animations.
        /// </summary>
        private void BattleAnimationsHandler(BaseAnimData[] animData)
        {
            abilitiesAnimationContext.applyAnimationFactory.AddAnimationUICommands(this, animData);
            _uiQueueController.AddCommand(new BattleAnimationsUiCommand(manaFlyController, _cardKeeper, animData));
            _uiQueueController.AddCommand(new WaitForCardAnimationsCommand(cardAnimManager.activeAnimations));
        }

        private void BattleHintHandler(BattleHint hint)
        {
            _uiQueueController.AddCommand(new BattleHintCommand(hint));
        }

        /// <summary>
        /// History restore is applied immediately, outside the queue.
        /// </summary>
        private void SetHistoryData(List<HistoryElement> historyElements)
        {
            historyController.Restore(historyElements);
        }

        /// <summary>
        /// Closes the give-up wait window if one was opened; otherwise does nothing.
        /// </summary>
        private void DisableScreenBlocker()
        {
            if (_giveupBlocker != null)
            {
                _giveupBlocker.Fire();
            }
        }

        private void EnableAllInMode()
        {
            _isAllnMode = true;
        }

        private void DisableAllInMode()
        {
            _isAllnMode = false;
        }

        /// <summary>
        /// Every subscription here has a matching removal in ClearCallbacks; adding one without the
        /// other leaves a handler attached after the scene is destroyed. OnShowCards and
        /// OnDealAdditionalCards share the AddShowCardsCommand handler.
        /// </summary>
        private void InitCallbacks()
        {
            _battleController.OnAbilityConfirmationRequested += AddAbilityConfirmationEvent;
            _battleController.OnPlayersAbilitiesUpdated += AddUpdateAbilitiesHandCommand;

            _battleController.OnAfterDealStageChange += AddAfterDealStateUpdatedEvent;
            _battleController.OnPlayerActionsChange += AddPlayerActionsChangeCommands;
            _battleController.OnPlayersReadyStateChanged += PlayersReadyStateHandler;
            _battleController.OnPlayerSpecialsUpdated += OnPlayerSpecialsUpdated;
            _battleController.OnCombinationPrediction += OnCombinationPrediction;
            _battleController.OnGlobalStateUpdated += GlobalStateUpdatedHandler;

            _battleController.OnBattleCardsCombination += BattleCardsCombinationHandler;
            _battleController.OnBattleAnimations += BattleAnimationsHandler;
            _battleController.OnDealAdditionalCards += AddShowCardsCommand;

            _battleController.OnHeroAbilityApplied += OnHeroAbilityApplied;
            _battleController.OnAbilityAppliedByPlayer += OnAbilityApplied;

            _battleController.OnBattleFinished += AddBattleFinishedEvent;
            _battleController.OnRoundFinished += AddRoundFinishedEvent;
            _battleController.OnActionTimeout += ActionTimeoutHandler;
            _battleController.OnHistoryRestored += SetHistoryData;

            _battleController.OnWinPrediction += RunWinPrediction;
            _battleController.OnShowCards += AddShowCardsCommand;
            _battleController.OnBattleHint += BattleHintHandler;
            _battleController.OnDealCards += AddDealCardsEvent;

            _battleController.OnPokerAction += OnPokerAction;
            _battleController.OnNewRound += AddNewRoundEvent;

            _battleController.OnBetsChange += OnBetsChange;
            _battleController.OnBankReturn += OnBankReturn;
            _battleController.OnBetReturn += OnBetReturn;
        }

        /// <summary>
        /// Mirrors InitCallbacks one for one.
        /// </summary>
        private void ClearCallbacks()
        {
            _battleController.OnAbilityConfirmationRequested -= AddAbilityConfirmationEvent;
            _battleController.OnPlayersAbilitiesUpdated -= AddUpdateAbilitiesHandCommand;

            _battleController.OnAfterDealStageChange -= AddAfterDealStateUpdatedEvent;
            _battleController.OnPlayerActionsChange -= AddPlayerActionsChangeCommands;
            _battleController.OnPlayersReadyStateChanged -= PlayersReadyStateHandler;
            _battleController.OnCombinationPrediction -= OnCombinationPrediction;
            _battleController.OnPlayerSpecialsUpdated -= OnPlayerSpecialsUpdated;
            _battleController.OnGlobalStateUpdated -= GlobalStateUpdatedHandler;

            _battleController.OnBattleCardsCombination -= BattleCardsCombinationHandler;
            _battleController.OnBattleAnimations -= BattleAnimationsHandler;
            _battleController.OnDealAdditionalCards -= AddShowCardsCommand;

            _battleController.OnHeroAbilityApplied -= OnHeroAbilityApplied;
            _battleController.OnAbilityAppliedByPlayer -= OnAbilityApplied;

            _battleController.OnBattleFinished -= AddBattleFinishedEvent;
            _battleController.OnRoundFinished -= AddRoundFinishedEvent;
            _battleController.OnActionTimeout -= ActionTimeoutHandler;
            _battleController.OnHistoryRestored -= SetHistoryData;

            _battleController.OnWinPrediction -= RunWinPrediction;
            _battleController.OnShowCards -= AddShowCardsCommand;
            _battleController.OnBattleHint -= BattleHintHandler;
            _battleController.OnDealCards -= AddDealCardsEvent;

            _battleController.OnPokerAction -= OnPokerAction;
            _battleController.OnNewRound -= AddNewRoundEvent;

            _battleController.OnBetsChange -= OnBetsChange;
            _battleController.OnBankReturn -= OnBankReturn;
            _battleController.OnBetReturn -= OnBetReturn;
        }

        /// <summary>
        /// Marks each ability in the current hero's hand as viewed through CookieViewedCards,
        /// passing false as the second argument.
        /// </summary>
        private static void MarkAllHandAbilitiesAsViewed(MainController mc)
        {
            UserHeroData currentHero = mc.userController.user.currentHero;
            foreach (var ability in currentHero.heroHand)
            {
                CookieViewedCards.View(ability, false);
            }
        }

    }
}
