/*
 * Start-up loading steps, each a BaseLoader. StartLoad sends one request or registration, a
 * handler waits for the matching reply, and SetDone marks the step finished. ClearAll removes the
 * handlers the step attached. Some steps subscribe in the constructor, so replies that arrive
 * before StartLoad also count; others subscribe only in StartLoad. The bank and league steps wait
 * for two replies and finish only when both have arrived, in either order.
 */
using NorleTia;
using NorleTia.Loading;
using CasualPoker.Dispatcher;
using CasualPoker.Dto.Request;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Controllers.Events;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Quests;
using CasualPoker.Model.RewardSequences;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Events;

namespace CasualPoker.Logic.Controllers
{
	/// <summary>
	/// Finishes at once when there are no old-user events, or after the greeting view reports
	/// completion when there are some.
	/// </summary>
	public class CheckOldUser: BaseLoader, IEventListener
	{
		private readonly IEventController _eventController;
		private readonly IOldUserView _view;

		public CheckOldUser(IEventController ec, IOldUserView view)
		{
			_eventController = ec;
			_view = view;
		}

		public override void StartLoad()
		{
			_eventController.RegisterInfoListener(this);
		}

		protected override void ClearAll()
		{
			// On the no-events path the handler was never added, and removing it from a C# event
			// then does nothing.
			_view.GreetingComplete -= OnGreetingComplete;
			_eventController.UnregisterListener(this);
		}

		private void OnGreetingComplete()
		{
			SetDone();
		}

		EEventType IEventListener.eventType { get { return EEventType.OldUser; } }

		void IEventListener.OnUnregistered()
		{
		}

		/// <summary>
		/// Runs on registration with the current old-user events. An empty dictionary means there
		/// is nothing to greet, so the step finishes here; otherwise it waits for GreetingComplete.
		/// </summary>
		void IEventListener.OnRegistered(System.Collections.Generic.Dictionary<int, BaseEvent> events)
		{
			if(events.Count == 0)
			{
				SetDone();
			}
			else
			{
				// Attached before ShowGreeting so that a completion raised inside ShowGreeting is
				// still caught.
				_view.GreetingComplete += OnGreetingComplete;
				_view.ShowGreeting();
			}
		}

		/// <summary>
		/// Events are expected only in OnRegistered. A later update is logged and has no other
		/// effect, so it cannot finish the step.
		/// </summary>
		void IEventListener.OnEventsUpdated(System.Collections.Generic.Dictionary<int, BaseEvent> events)
		{
			Log.Error("[CheckOldUser] unexcpected events update! Wait for events only during registration!");
		}
	}

	public class InitBankCardsAndPromos: BaseLoader
	{
		private readonly BankController _bankController;
		/// <summary>
		/// One flag per reply. SetDone needs both flags set, whichever reply comes first.
		/// </summary>
		private bool _cardsUpdated;
		private bool _promosUpdated;

		public InitBankCardsAndPromos(BankController bc)
		{
			_bankController = bc;
			// Subscribed here rather than in StartLoad, so a reply that arrives earlier still sets
			// its flag.
			_bankController.OnCardsUpdated += OnCardsUpdated;
			_bankController.bankPromos.PromosUpdated += OnPromosUpdated;
		}

		public override void StartLoad()
		{
			_bankController.RequestCardsAndPromos();
		}

		protected override void ClearAll()
		{
			_bankController.OnCardsUpdated -= OnCardsUpdated;
			_bankController.bankPromos.PromosUpdated -= OnPromosUpdated;
		}

		private void OnPromosUpdated()
		{
			_promosUpdated = true;
			CheckIsDone();
		}

		private void OnCardsUpdated()
		{
			_cardsUpdated = true;
			CheckIsDone();
		}

		private void CheckIsDone()
		{
			if(_cardsUpdated && _promosUpdated)
			{
				SetDone();
			}
		}
	}

	public class InitLeagueController : BaseLoader
	{
		private readonly LeaguesController _leagues;

		public InitLeagueController(LeaguesController lc)
		{
			_leagues = lc;
		}

		public override void StartLoad()
		{
			// Handlers are attached before the request so that a reply raised during
			// RequestInfoAndLobby is caught.
			_leagues.LobbyListChanged += LeaguesOnLobbyListChanged;
			_leagues.UserInfoChanged += LeaguesOnUserInfoChanged;
			_leagues.RequestInfoAndLobby();
		}

		protected override void ClearAll()
		{
			_leagues.LobbyListChanged -= LeaguesOnLobbyListChanged;
			_leagues.UserInfoChanged -= LeaguesOnUserInfoChanged;
		}

		private void LeaguesOnUserInfoChanged()
		{
			CheckIsDone();
		}

		private void LeaguesOnLobbyListChanged()
		{
			CheckIsDone();
		}

		private void CheckIsDone()
		{
			// Readiness is read from the controller's data, not from which event fired. For
			// example, if the lobby event comes first while user info is still null, nothing
			// happens; the user-info event then finds both values set and finishes the step.
			if(_leagues.leagueUserInfo != null && _leagues.lobbyList != null)
			{
				SetDone();
			}
		}
	}

	public class InitOptions: BaseLoader
	{
		private readonly Options _options;

		public InitOptions(Options o)
		{
			_options = o;
			_options.OnOptionsUpdated += OnOptionsUpdated;
		}

		public override void StartLoad()
		{
			_options.GetAllOptions();
		}

		protected override void ClearAll()
		{
			_options.OnOptionsUpdated -= OnOptionsUpdated;
		}

		private void OnOptionsUpdated()
		{
			SetDone();
		}
	}

	public class InitQuestController: BaseLoader
	{
		private readonly IQuestController _qc;

		public InitQuestController(IQuestController qc)
		{
			_qc = qc;
			_qc.DataUpdated += DataUpdated;
		}

		public override void StartLoad()
		{
			_qc.RequestDataUpdate();
		}

		protected override void ClearAll()
		{
			_qc.DataUpdated -= DataUpdated;
		}

		private void DataUpdated()
		{
			SetDone();
		}
	}

	public class InitRewardSequence : BaseLoader
	{
		private readonly RewardSequence _rewardSequence;
		
		public InitRewardSequence(RewardSequence rs)
		{
			_rewardSequence = rs;
			_rewardSequence.ChangedEvent += OnChanged;
		}

		public override void StartLoad()
		{
			_rewardSequence.RequestActual();
		}

		protected override void ClearAll()
		{
			_rewardSequence.ChangedEvent -= OnChanged;
		}

		private void OnChanged()
		{
			SetDone();
		}
	}

	public class InitUserEvents: BaseLoader
	{
		private readonly EventController _eventController;

		public InitUserEvents(EventController ec)
		{
			_eventController = ec;
			_eventController.OnEventsReceived += OnEventsReceived;
		}

		public override void StartLoad()
		{
			_eventController.RequestEvents();
		}

		protected override void ClearAll()
		{
			_eventController.OnEventsReceived -= OnEventsReceived;
		}

		void OnEventsReceived()
		{
			SetDone();
		}
	}

	public class InitUserHeroes: BaseLoader
	{
		private readonly UserController _userController;
		private readonly ICommandDispatcher _dispatcher;

		public InitUserHeroes(UserController uc, ICommandDispatcher cd)
		{
			_userController = uc;
			_userController.OnUserHeroesUpdated += OnHeroesUpdated;
			_userController.OnOneHeroUpdated += OnOneHeroUpdated;
			_dispatcher = cd;
		}

		public override void StartLoad()
		{
			_dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.GetUserHeroesInfo));
		}

		protected override void ClearAll()
		{
			_userController.OnUserHeroesUpdated -= OnHeroesUpdated;
			_userController.OnOneHeroUpdated -= OnOneHeroUpdated;
		}

		private void OnHeroesUpdated()
		{
			SetDone();
		}

		/// <summary>
		/// A single-hero update also finishes the step, so either kind of reply ends the wait.
		/// </summary>
		private void OnOneHeroUpdated(UserHeroData uhd)
		{
			SetDone();
		}
	}

	/// <summary>
	/// Sends the login request supplied by the caller and finishes when the user controller raises
	/// OnUserCreated.
	/// </summary>
	public class UserLogin: BaseLoader
	{
		private readonly UserController _userController;
		private readonly ICommandDispatcher _dispatcher;
		private readonly BaseRequestDto _request;

		public UserLogin(UserController uc, ICommandDispatcher cd, BaseRequestDto requestDto)
		{
			_userController = uc;
			_userController.OnUserCreated += OnUserCreated;
			_dispatcher = cd;
			_request = requestDto;
		}

		public override void StartLoad()
		{
			_dispatcher.SendCommand(_request);
		}

		protected override void ClearAll()
		{
			_userController.OnUserCreated -= OnUserCreated;
		}

		private void OnUserCreated()
		{
			SetDone();
		}
	}
}
