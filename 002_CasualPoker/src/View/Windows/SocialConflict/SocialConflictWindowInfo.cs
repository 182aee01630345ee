/*
 * Carries the two conflicting profiles, the game data controller and a callback that takes the
 * chosen profile id to SocialConflictWindow. It is urgent and single. OnProfileSelected is the
 * only way the window reaches the private callback.
 */
using System;
using NorleTia.WinSystem;
using NorleTia.Utils;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Social;

namespace CasualPoker.View.Windows.SocialConflict {
    public class SocialConflictWindowInfo : BaseWindowInfo {
        public readonly IGameDataController gameDataController;
        public readonly ConflictPlayerData current;
        public readonly ConflictPlayerData another;
        private readonly Action<int> _callback;

        public SocialConflictWindowInfo(IGameDataController gameDataController, ConflictPlayerData current, ConflictPlayerData another, Action<int> callback) {
            this.gameDataController = gameDataController;
            this.current = current;
            this.another = another;
            _callback = callback;
        }

        public override WindowType windowType {
            get { return PokerWindowType.Get(EWindowType.SocialConflict); }
        }

        public override bool isUrgent {
            get { return true; }
        }

        protected override bool isSingle {
            get { return true; }
        }
        
        /// <summary>
        /// Forwards the confirmed id to the callback passed to the constructor, through the Fire
        /// extension.
        /// </summary>
        public void OnProfileSelected(int profileId) {
            _callback.Fire(profileId);
        }
        
    }
}
