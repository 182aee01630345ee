/*
 * Loads the static game data held in five containers (heroes, settings, arenas, capsules, leagues)
 * and raises OnDataReady once all of them have data. RequestData can replace the containers first.
 * It then asks each container that lacks data to load it and adds that container to a wait list.
 * Each container's OnDataReady removes it from the list, and the controller fires its own event
 * when the list empties. A null placeholder, added before the requests and removed after them,
 * keeps the event from firing midway. The dispatcher given to SetDispatcher is passed on to every
 * container, including ones created later.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Dto.Request;
using CasualPoker.Logic.Containers;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Logic.Controllers.Leagues;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Arenas;
using CasualPoker.Model.Res;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Leagues;
using UnityEngine;

namespace CasualPoker.Logic.Controllers {
    public class GameDataController : IGameDataController, IAdditionalDataController, IDispatcherHolder {
        public event Action OnDataReady;

        private HeroesContainer _heroesContainer;
        private SettingsContainer _settingsContainer;
        private ArenasContainer _arenasContainer;
        private CapsulesContainer _capsulesContainer;
        private LeaguesContainer _leaguesContainer;
        /// <summary>
        /// The same five containers as the fields above, in a fixed order; CreateNewContainers
        /// replaces them as a whole.
        /// </summary>
        private BaseDataContainer[] _allContainers;
        
        //For tracking the data readiness
        private List<BaseDataContainer> _waitContainers;

        private ICommandDispatcher _dispatcher;

        public GameDataController() {
            CreateNewContainers();
            _waitContainers = new List<BaseDataContainer>();
        }

        public SettingsData settings {
            get { return _settingsContainer.settings; }
        }

        public IList<Hero> allHeroes {
            get { return _heroesContainer.heroes; }
        }

        public Arena[] allArenas {
            get { return _arenasContainer.arenas; }
        }

        public League[] leagues {
            get { return _leaguesContainer.leagues; }
        }

        /// <summary>
        /// With resetAll true all containers are new and empty, so every one is requested again;
        /// otherwise only those lacking data are.
        /// </summary>
        public void RequestData(bool resetAll) {
            if (resetAll) {
                CreateNewContainers();
            }
            // Example: with heroes and arenas not ready, the list goes [null], then [null, heroes,
            // arenas], then [heroes, arenas] after unlocking; the event fires when the second of
            // them reports ready. If all are ready, unlocking empties the list and fires at once.
            LockWaitQueue();
            foreach (BaseDataContainer partsContainer in _allContainers) {
                AddToTheWaitQueue(partsContainer);
            }
            UnlockWaitQueue();
        }

        public Arena GetArenaById(int id) {
            return _arenasContainer.GetArenaById(id);
        }

        public Hero GetHeroById(int id) {
            return _heroesContainer.GetHeroById(id);
        }

        public AbilityData GetAbilityDataByName(string abilityName) {
            // Searches heroes in list order and returns the ability from the first hero that has
            // that name, or null if none has it.
            foreach (var hero in allHeroes) {
                if (hero.allAbilities.TryGetValue(abilityName, out var abilityData)) {
                    return abilityData;
                }
            }
            return null;
        }

        public AbilityData GetAbilityData(int heroId, string abilityName) {
            AbilityData res = null;
            Hero hero = GetHeroById(heroId);
            if (hero != null) {
                // TryGetValue leaves res null when the hero lacks the ability.
                hero.allAbilities.TryGetValue(abilityName, out res);
            }
            
            return res;
        }

        public CapsuleType GetCapsuleById(int id) {
            return _capsulesContainer.GetCapsuleById(id);
        }

        public bool requireAuthorization => false;

        public void SetDispatcher(ICommandDispatcher dispatcher) {
            _dispatcher = dispatcher;
            UpdateContainersDispatcher(_dispatcher);
        }

        /// <summary>
        /// Detaches every container from the dispatcher and forgets the pending containers.
        /// </summary>
        public void ResetDispatcherField() {
            _dispatcher = null;
            UpdateContainersDispatcher(null);
            _waitContainers.Clear();
        }

        private void UpdateContainersDispatcher(ICommandDispatcher dispatcher) {
            foreach (BaseDataContainer dataContainer in _allContainers) {
                dataContainer.SetDispatcher(dispatcher);
            }
        }
        
        private void CreateNewContainers() {
            if (_allContainers != null) { //Not a first run
                // The old containers are detached from the dispatcher before being replaced, and
                // the new ones get the current dispatcher if there is one.
                UpdateContainersDispatcher(null);
            }
            
            _heroesContainer = new HeroesContainer();
            _settingsContainer = new SettingsContainer();
            _arenasContainer = new ArenasContainer();
            _capsulesContainer = new CapsulesContainer();
            _leaguesContainer = new LeaguesContainer();
            _allContainers = new BaseDataContainer[5];
            _allContainers[0] = _heroesContainer;
            _allContainers[1] = _settingsContainer;
            _allContainers[2] = _arenasContainer;
            _allContainers[3] = _capsulesContainer;
            _allContainers[4] = _leaguesContainer;
            if (_dispatcher != null) {
                UpdateContainersDispatcher(_dispatcher);
            }
        }

        private void AddToTheWaitQueue(BaseDataContainer container) {
            if (container.isDataReady) {
                //No need to track anything if already has data
                return;
            }

            _waitContainers.Add(container);
            // Subscribed before RequestData, so a container that reports ready synchronously is
            // still caught.
            container.OnDataReady += OnContainerDataReady;
            container.RequestData();
        }

        private void LockWaitQueue() {
            _waitContainers.Add(null); //To avoid immediate dataReady calls
        }

        private void UnlockWaitQueue() {
            // Removing the null placeholder may empty the list and so fire OnDataReady.
            OnContainerDataReady(null);
        }

        private void OnContainerDataReady(BaseDataContainer container) {
            if (container != null) {
                // Unsubscribing stops a container that reports ready again from being handled
                // twice.
                container.OnDataReady -= OnContainerDataReady;
            }

            // Remove takes out one occurrence. If the list is then empty, the placeholder and
            // every tracked container are gone.
            bool removed = _waitContainers.Remove(container);
            if (_waitContainers.Count == 0) {
                ActionExtension.Fire(OnDataReady);
            }
        }
    }
}
