/*
 * Owns the signed-in user and the per-user controllers, all built on the same command dispatcher.
 * Init runs a queue: login first, then the event, bank, hero, option, reward, league and quest
 * loaders in parallel, then the old-user check. When the queue finishes, HandleInitComplete drops
 * the loader so inited becomes true. The first UserProfile reply creates the User and links it to
 * the reward sequence; later replies only update money, player data, language and additional data.
 * Hero replies update the user and raise either a single-hero or an all-heroes event.
 */
namespace CasualPoker.Logic.Controllers.UserLogic
{
	using System;
	using NorleTia.Loading;
	using NorleTia;
	using CasualPoker.Dto.Request;
	using CasualPoker.Dto.Request.Abilities;
	using CasualPoker.Dto.Request.Main;
	using CasualPoker.Dto.Response;
	using CasualPoker.Dto.Response.Heroes;
	using CasualPoker.Dto.Response.Main;
	using CasualPoker.Logic.Controllers.Bank;
	using CasualPoker.Logic.Controllers.Events;
	using CasualPoker.Logic.Controllers.Leagues;
	using CasualPoker.Logic.Controllers.Money;
	using CasualPoker.Logic.Controllers.OldUser;
	using CasualPoker.Model;
	using CasualPoker.Model.Ability;
	using CasualPoker.Model.Battle;
	using CasualPoker.Model.Quests;
	using CasualPoker.Model.RewardSequences;
	using CasualPoker.Purchases;

	public class UserController : IPurchaseUser, IDisposable
	{
		//value class:
		private readonly ICommandDispatcher _dispatcher;
		private readonly IMoneyController _moneyController;
		private readonly IQuestController _questController;
		private readonly EventController _eventController;
		private readonly BankController _bankController;
		private readonly Options _options;
		private readonly RealRewardSequence _rewardSequence;
		private readonly LeaguesController _leagues;
		/// <summary>
		/// Holds listeners that stay registered for this controller's lifetime and are released in
		/// Dispose.
		/// </summary>
		private readonly SilentEventListeners _silentEventListeners;
		//value changed in method of class:
		private User _user;
		private string _activeBattleId;
		/// <summary>
		/// Set only while Init's load queue runs; inited checks that it is null again.
		/// </summary>
		private ILoader _initLoader;

		public UserController(ICommandDispatcher dispatcher, IMoneyController mc)
		{
			_dispatcher = dispatcher;
			_moneyController = mc;

			_questController = new QuestController(dispatcher);
			_eventController = new EventController(dispatcher);
			_bankController = new BankController(dispatcher);
			_options = new Options(dispatcher);
			_rewardSequence = new RealRewardSequence(dispatcher);
			_leagues = new LeaguesController(dispatcher);

			//this events don't need continuous listening so we send it to silent listeners for reducing memory leaks
			_silentEventListeners = new SilentEventListeners(_eventController, new IEventListener[]
				{
					new BonusRewardController(dispatcher),
					new PaymentSuccessController()
				}
			);

			// Handlers are registered at construction, so replies that arrive during Init already
			// find them.
			RegisterCommandsHandler();
		}

#region IPurchaseUser

		ICommandDispatcher IPurchaseUser.commandDispatcher
		{
			get { return _dispatcher; }
		}

		IBankController IPurchaseUser.bankController
		{
			get { return _bankController; }
		}

		IEventController IPurchaseUser.eventController
		{
			get { return _eventController; }
		}

#endregion //IPurchaseUser

		public event Action OnUserCreated;
		public event Action OnUserHeroesUpdated;
		public event Action<UserHeroData> OnOneHeroUpdated;
		public event Action OnPlayerDataUpdated;
		public event Action OnInitComplete;
		public event Action<string> OnUserLanguageUpdated;

		public PlayerData playerData
		{
			get { return _user == null ? null : _user.playerData; }
		}

		public IQuestController questController
		{
			get { return _questController; }
		}

		public Options options
		{
			get { return _options; }
		}

		public IEventController eventController
		{
			get { return _eventController; }
		}

		public IBankController bankController
		{
			get { return _bankController; }
		}

		public ILeaguesController leagues
		{
			get { return _leagues; }
		}

		public User user
		{
			get { return _user; }
		}

		public IMoneyController moneyController
		{
			get { return _moneyController; }
		}

		public RewardSequence rewardSequence
		{
			get { return _rewardSequence; }
		}

		public bool inited
		{
			// A user alone is not enough; the init queue must also have finished.
			get { return _user != null && _initLoader == null; }
		}

		public bool hasActiveBattle
		{
			get { return !string.IsNullOrEmpty(_activeBattleId); }
		}

		/// <summary>
		/// Returns the battle id saved from the first profile reply and clears it, so a second call
		/// returns null and hasActiveBattle turns false.
		/// </summary>
		public string PopActiveBattleId()
		{
			string resultBattleId = _activeBattleId;
			_activeBattleId = null;
			return resultBattleId;
		}

		public string currentLanguage { get; private set; }
		public string socialNet { get; private set; }

		public void Dispose()
		{
			_leagues.Dispose();
			_silentEventListeners.Dispose();
			_bankController.Dispose();
		}

		public void Init(BaseRequestDto requestDto, IOldUserView oldUserView)
		{
			var loaders = new ILoader[]
			{
				new UserLogin(this, _dispatcher, requestDto),
				new ParallelLoadContainer(
					new ILoader[]
					{
						new InitUserEvents(_eventController),
						new InitBankCardsAndPromos(_bankController),
						new InitUserHeroes(this, _dispatcher),
						new InitOptions(_options),
						new InitRewardSequence(_rewardSequence),
						new InitLeagueController(_leagues),
						new InitQuestController(questController),
					}
				),
				new CheckOldUser(_eventController, oldUserView),
			};

			_initLoader = new QueueLoadContainer(loaders);
			// HandleInitComplete later unsubscribes from this loader and drops it.
			_initLoader.OnLoaded += HandleInitComplete;
			_initLoader.StartLoad();
		}

		public void BuyAbility(int heroId, string abilityId)
		{
			_dispatcher.SendCommand(new BaseAbilityRequestDto(
				CommandType.EServerCommand.BuyAbility, heroId, abilityId)
			);
		}

		public void UpdateHeroHand(int heroId, string[] handCardIds)
		{
			_dispatcher.SendCommand(new SaveAbilitiesRequestDto(heroId, handCardIds));
		}

		public void SetLanguage(string localeId)
		{
			_dispatcher.SendCommand(new SetSettingsRequestDto(localeId));
		}

		public void SetHero(int heroId)
		{
			user.UpdateHeroSelection(heroId); //temporarily update visually
			_dispatcher.SendCommand(new SetHeroRequestDto(heroId, EBattleMode.Rating.GetDescription()));
		}


		private void RegisterCommandsHandler()
		{
			_dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserProfile,
				this.HandleSetUserProfile);
			_dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserHeroesInfo,
				HandleUserHeroes);
		}

		private void UpdateUserData(GetCurrentUserResponseDto dto)
		{
			// Each part applies only when the reply flags it, so a partial reply leaves the other
			// values as they were.
			if (dto.isMoneyUpdated)
			{
				UpdateMoney(dto);
			}

			if (dto.isPlayerDataUpdated)
			{
				// Compared before UpdatePlayerData overwrites the stored name; a changed name
				// triggers a fresh league info and lobby request.
				var isNameChanged = dto.playerData.name != _user.playerData.name;
				if (isNameChanged)
				{
					_leagues.RequestInfoAndLobby();
				}

				_user.UpdatePlayerData(dto.playerData);
				this.OnPlayerDataUpdated.Fire();
			}

			// Language is checked on every reply, whatever the flags say, and the event fires only
			// when the value actually differs.
			if (dto.currentLanguage != this.currentLanguage)
			{
				this.currentLanguage = dto.currentLanguage;
				this.OnUserLanguageUpdated.Fire(this.currentLanguage);
			}

			//this could be loaded offline once, but we think that userController can load it on
			//each login because of this data change is independent from user loading.
			_user.SetAdditionalData(dto.additionalData);
		}

		/// <summary>
		/// Starts from a clone of the current money, so currencies missing from the reply keep
		/// their values. For example, a reply with only moneySoft replaces soft, leaves dust as it
		/// was, and then the whole set goes to the money controller.
		/// </summary>
		private void UpdateMoney(GetCurrentUserResponseDto dto)
		{
			ComplexMoneyData currentMoney = _moneyController.money.Clone();

			if (dto.moneyDust.HasValue)
			{
				currentMoney.SetValue(MoneyData.Dust(dto.moneyDust.Value));
			}

			if (dto.moneySoft.HasValue)
			{
				currentMoney.SetValue(MoneyData.Soft(dto.moneySoft.Value));
			}

			_moneyController.UpdateValuesFromServer(currentMoney);
		}

		private void HandleSetUserProfile(ResponseDto responseDto)
		{
			var dto = responseDto as GetCurrentUserResponseDto;

			// A null _user marks the first profile reply, which creates the user; every later
			// reply is treated as an update.
			if (_user != null)
			{
				UpdateUserData(dto);
			}
			else
			{
				// The active battle id is taken only from this first reply; later replies do not
				// touch it.
				_activeBattleId = dto.activeBattleId;

				_user = new User(dto.playerData);

				//this could be loaded offline once but we think that userController can load it on
				//each login because of this data change is independent from user loading.
				_user.SetAdditionalData(dto.additionalData);

				UpdateMoney(dto);

				this.currentLanguage = dto.currentLanguage;
				this.socialNet = dto.socialNet;

				// SetUser subscribes the reward sequence to experience changes, and it is called
				// only here, when the user object is created.
				this._rewardSequence.SetUser(_user);
				this.OnUserCreated.Fire();
			}
		}

		private void HandleUserHeroes(ResponseDto dto)
		{
			var response = dto as UserHeroesStateResponseDto;
			_user.UpdateHeroData(response.heroesData);

			// A reply with exactly one hero raises the single-hero event with that hero; any other
			// count, including zero, raises the general event.
			bool isOneHero = response.heroesData.Length == 1;
			if (isOneHero)
			{
				this.OnOneHeroUpdated.Fire(response.heroesData[0]);
			}
			else
			{
				this.OnUserHeroesUpdated.Fire();
			}
		}

		private void HandleInitComplete(ILoader loader)
		{
			// Analytics and experience animation data read the user only after every loader has
			// finished.
			UserAnalyticsHelper.CheckEventSending(_user, _options);
			ExpAnimDataAnalyzer.InitHeroData(_user);

			// The loader is unsubscribed and cleared before OnInitComplete fires, so inited
			// already reads true for its subscribers.
			this._initLoader.OnLoaded -= HandleInitComplete;
			this._initLoader = null;
			this.OnInitComplete.Fire();
		}
	}
}
