/*
 * Records which heroes the user has played in battle by storing a mark in the user's options under
 * a per-hero key. The constructor subscribes to the battle controller's new-round and global-state
 * events, and each of them marks the current battle user's hero. GetMarkedHeroCount then counts
 * how many of the user's heroes carry the mark.
 */
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using UnityEngine;

namespace CasualPoker.Logic.Controllers {
    public class HeroBattleActivityController {
        /// <summary>
        /// Value stored in options for a marked hero; any other value reads as unmarked.
        /// </summary>
        private const string MARK = "1";
        
        private readonly IBattleController _battleController;
        private readonly UserController _userController;

        public HeroBattleActivityController(IBattleController bc, UserController uc) {
            _battleController = bc;
            _battleController.OnNewRound += OnGlobalStateUpdated;
            _battleController.OnGlobalStateUpdated += OnGlobalStateUpdated;
            _userController = uc;
        }

        public int GetMarkedHeroCount() {
            // Returns 0 and logs an error if the user data is not loaded yet.
            if (_userController.user == null || _userController.user.heroes == null) {
                Debug.LogError($"[{nameof(HeroBattleActivityController)}] user heroes is not inited!");
                return 0;
            }
            
            int count = 0;
            foreach (var heroData in _userController.user.heroes) {
                if (IsHeroMarked(heroData.heroId)) {
                    count++;
                }
            }

            return count;
        }

        public bool IsHeroMarked(int heroId) {
            // Example: heroId 7 reads the option key play_battle_hero_7 and compares its value
            // with MARK.
            return _userController.options.GetValue(GetHeroKey(heroId)) == MARK;
        }

        public void MarkHero(int heroId) {
            _userController.options.SetValue(GetHeroKey(heroId), MARK);
        }

        private void OnGlobalStateUpdated() {
            // Marking is idempotent, so the repeated events just rewrite the same value.
            int heroId = _battleController.user.heroId;
            MarkHero(heroId);
        }

        private static string GetHeroKey(int heroId) {
            return $"play_battle_hero_{heroId}";
        }
    }
}
