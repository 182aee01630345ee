/*
 * Loads tutor scenario definitions and macros from a JSON config. When the game enters
 * RequestAdditionalData, it creates one scenario per entry, and it runs at most one scenario at a
 * time. Scenarios are kept sorted by ascending priority. A deferred rebuild pass drops finished
 * scenarios and reactivates the rest in order, stopping at one flagged ignoreAllWithLowerPriority;
 * the same cutoff limits which ready scenario may start. A started scenario is wrapped in
 * TActiveScenario, and its completion or fatal error clears it and triggers another rebuild.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.Logic.Tutor.Macros;
using CasualPoker.Logic.Tutor.Scenario;
using CasualPoker.Logic.Tutor.Scenario.Types;
using CasualPoker.Logic.Tutor.View;
using CasualPoker.View;
using CasualPoker.View.Windows;
using System.Collections.Generic;
using System.Linq;
using TinyJSON;
using UnityEngine;
using View.Permanent.BackButton;
using Logic.Tutor.Scenario.Types;

namespace CasualPoker.Logic.Tutor
{
	public class          TutorController
		: MonoBehaviour
		, IRestartListener
		, IFirstBattleLogic
	{
		[SerializeField]
		protected Transform _viewParent;

		[SerializeField]
		protected TVMainView _viewPrefab;

		[SerializeField]
		protected TextAsset _config;

		/// <summary>
		/// Created in Init. isNeedToStartFirstBattle and scenario creation read it, so both need
		/// Init to have run first.
		/// </summary>
		private TutorContext _context;

		private List<TScenarioParseData> _configData;
		private TMacros _macros;
		/// <summary>
		/// Null until the first RequestAdditionalData state, and null again after Restart. Ordered
		/// by priority, lowest value first.
		/// </summary>
		private List<TScenario> _scenarios;

		/// <summary>
		/// The one scenario currently running, or null. TryStartScenario does not start another
		/// while this is set.
		/// </summary>
		private TActiveScenario _activeScenario;

		public TutorController()
		{}

		public void Init(MainController mainController, BackButtonController bbc,
			PokerWindowManager windowManager, Transform[] constantHighlightedObjects)
		{
			// The config is parsed first because the context takes the macros it produces.
			ParseConfig();

			_context = new TutorContext(mainController, new TutorState(), _macros, _viewParent, _viewPrefab, bbc, constantHighlightedObjects);
			_context.mainController.AddDispatcherHolder(_context.tutorState);

			_context.mainController.OnGameStateChanged += OnGameStateChanged;

			windowManager.OnErrorWindowOpened += OnErrorWindowOpened;
		}
		//======
		public bool isNeedToStartFirstBattle
		{
			get { return _context.tutorState.isInitStep; }
		}

		//========
		public void Restart()
		{
			if (_activeScenario != null)
			{
				_activeScenario.Terminate();
				ClearActiveScenario();
			}

			// Removing every scenario and nulling the list lets the next RequestAdditionalData
			// state build a fresh set from the parsed config.
			if (_scenarios != null)
			{
				for (int i = _scenarios.Count - 1; i >= 0; --i)
					RemoveScenario(i);

				_scenarios = null;
			}
		}

		private void OnErrorWindowOpened()
		{
			if (_activeScenario != null)
			{
				_activeScenario.Terminate();
				ClearActiveScenario();
			}
		}

		/// <summary>
		/// All three controller handlers are detached before deactivating, so the removed scenario
		/// can no longer trigger a start or a list update.
		/// </summary>
		private void RemoveScenario(int index)
		{
			_scenarios[index].OnCantStart -= OnScenarioCantStart;
			_scenarios[index].OnReadyToStart -= OnScenarioReadyToStart;
			_scenarios[index].OnReadyToStartInstant -= OnScenarioReadyToStartInstant;

			_scenarios[index].Deactivate();

			_scenarios.RemoveAt(index);
		}

		private void ParseConfig()
		{
			// Expects a root object with a "tutors" array, one entry per scenario, and a "macros"
			// object.
			var root = JSON.Load(_config.text) as ProxyObject;
			var tutors = root["tutors"] as ProxyArray;

			_configData = new List<TScenarioParseData>(root.Count);

			for (int i = 0; i < tutors.Count; ++i)
			{
				var tpd = new TScenarioParseData();
				tpd.Parse(tutors[i] as ProxyObject);

				_configData.Add(tpd);
			}

			_macros = new TMacros(
                    root["macros"] as ProxyObject);
		}

		private void OnGameStateChanged(EGameState state)
		{
			// Scenarios are built on the first RequestAdditionalData state. Later ones do nothing
			// until Restart clears the list.
			if (state == EGameState.RequestAdditionalData)
				CheckScenariousCreation();
		}

		private void CheckScenariousCreation()
		{
			if (_scenarios != null)
				return;

			_scenarios = new List<TScenario>();
			for (int i = 0; i < _configData.Count; ++i)
			{
				var tutor = CreateScenario(_configData[i]);
				tutor.OnCantStart += OnScenarioCantStart;
				tutor.OnReadyToStart += OnScenarioReadyToStart;
				tutor.OnReadyToStartInstant += OnScenarioReadyToStartInstant;

				_scenarios.Add(tutor);
			}

			// Sorted ascending by priority, so a smaller number comes first: priorities 3, 1 and 2
			// become 1, 2, 3.
			_scenarios.Sort(SortScenarios);
			UpdateScenariosList();
		}

		private void OnScenarioReadyToStart()
		{
			//ждем что бы все скрипты сообщили свое состояние,
			// и только после этого пытаемся запустить сценарий
			//например, заболкиро окно может и перестать быть блокированным
			// и тут включат макрос, который его заменит
			EventDispatcher.instance.AddSingleCall(TryStartScenario, false);
		}

		/// <summary>
		/// Unlike OnScenarioReadyToStart, this tries to start at once, without waiting for other
		/// scenarios to report.
		/// </summary>
		private void OnScenarioReadyToStartInstant()
		{
			TryStartScenario();
		}

		private void OnScenarioCantStart()
		{
			UpdateScenariosList();
		}

		/// <summary>
		/// Starts the first ready scenario within the priority cutoff, but only when nothing is
		/// already running.
		/// </summary>
		private void TryStartScenario()
		{
			if (_activeScenario != null)
				return;

			var scenario = FindScenarioToStart();
			if (scenario == null)
				return;

			_activeScenario =
				new TActiveScenario(_context, scenario);

			_activeScenario.OnComplete += OnScenarioComplete;
			_activeScenario.OnFatalError += OnScenarioError;

			_activeScenario.Start();
		}

		private void ClearActiveScenario()
		{
			_activeScenario.OnComplete -= OnScenarioComplete;
			_activeScenario.OnFatalError -= OnScenarioError;

			_activeScenario = null;
		}

		private void UpdateScenariosList()
		{
			//ждем пока все проапдейтяться до итогового значения.
			EventDispatcher.instance.AddSingleCall(UpdateScenariosListDirect, false);
		}

		/// <summary>
		/// Removes finished scenarios and deactivates the rest, then reactivates from the top until
		/// a scenario flagged ignoreAllWithLowerPriority, so lower-priority ones stay inactive.
		/// Example: with priorities 1, 2 and 3 and scenario 2 flagged, only 1 and 2 are activated.
		/// Every surviving scenario is deactivated before the activation pass, so each pass starts
		/// from the same state.
		/// </summary>
		private void UpdateScenariosListDirect()
		{
			//начинаем с конца, что бы удалять
			for (int i = _scenarios.Count - 1; i >= 0 ; --i)
			{
				if (_scenarios[i].isFinished)
					RemoveScenario(i);
				else
					_scenarios[i].Deactivate();
			}

			for (int i = 0; i < _scenarios.Count; ++i)
			{
				var scenario = _scenarios[i];
				scenario.Activate();

				if (scenario.data.ignoreAllWithLowerPriority)
					break;
			}
		}

		/// <summary>
		/// Only the newAbility tutor is reported to analytics as a tutorial completion. Every
		/// finish then frees the running slot and rebuilds the list, so the next scenario can
		/// activate.
		/// </summary>
		private void OnScenarioComplete(TActiveScenario asc)
		{
			var finishedScenarioType = asc.lastScenarioType;
			switch (finishedScenarioType)
			{

			case TScenarioParseData.EScenarioType.tutor_newAbility:
				NorleTia.Analytics.TrackGameEvent.LogTutorialComplete();
				break;
			}

			ClearActiveScenario();
			
			UpdateScenariosList();
		}

		/// <summary>
		/// A fatal error is handled like a completion, but without analytics.
		/// </summary>
		private void OnScenarioError(TActiveScenario asc)
		{
			ClearActiveScenario();
			UpdateScenariosList();
		}

		/// <summary>
		/// Scans in priority order and returns the first ready scenario, stopping at a scenario
		/// flagged ignoreAllWithLowerPriority. Example: in the order A, B, C with B flagged and
		/// only C ready, the result is null.
		/// </summary>
		private TScenario FindScenarioToStart()
		{
			for (int i = 0; i < _scenarios.Count; ++i)
			{
				var scenario = _scenarios[i];

				if (scenario.readyToStart)
					return scenario;

				if (scenario.data.ignoreAllWithLowerPriority)
					return null;
			}

			return null;
		}

		/// <summary>
		/// Maps each config type to its scenario class. The four hero battle types share
		/// THeroBattleScenario with different feature classes. An unmapped type throws, which
		/// aborts list creation.
		/// </summary>
		private TScenario CreateScenario(TScenarioParseData parseData)
		{
			switch (parseData.type)
			{

			case TScenarioParseData.EScenarioType.tutor_battle:
				return new TBattleScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_battleShanti:
                    return new THeroBattleScenario(
                            THeroBattleScenario.SHANTI,
                            parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_battleHammer:
                    return new THeroBattleScenario(
                            THeroBattleScenario.HAMMER,
                            parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_battleOtto:
                    return new THeroBattleScenario(
                            THeroBattleScenario.OTTO,
                            parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_battleFlash:
                    return new THeroBattleScenario(
                            THeroBattleScenario.FLASH,
                            parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_rivalAbility:
                return new TRivalAbilityScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_enterName:
                return new TEnterNameScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_dailyCapsule:
                return new TDailyCapsuleScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_battleAbilityHint:
                return new TBattleAbilityHintScenario(parseData, _context.mainController);

            case  TScenarioParseData.EScenarioType.tutor_getFirstReward:
                return new TGetFirstRewardScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_newAbility:
                return new TNewAbilityScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_victoryWindow:
                return new TVictoryWindowScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_league:
                return new TLeagueScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_abilityDustAnimation:
                return new TAbilityDustAnimationScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_buyAbilityForDust:
                return new TBuyAbilityForDustScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_heroAbility:
                return new THeroAbilityScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_changeHero:
                return new TChangeHeroScenario(parseData, _context.mainController);

            case TScenarioParseData.EScenarioType.tutor_showPromo:
                return new TShowPromoScenario(parseData, _context.mainController);     
            }

            throw new System.Exception("[TutorController] can't create scenario: "
                    + parseData.type);
        }

        private static int SortScenarios(TScenario one, TScenario two)
        {
            return one.data.priority.CompareTo(two.data.priority);
        }
    }
}
