/*
 * Resolves a social account conflict by opening the conflict window with both players' data.
 * Resolve returns right after showing the window; onComplete is handed to the window info rather
 * than called here.
 */
using System;

using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Social;
using CasualPoker.View.Windows.SocialConflict;

using NorleTia.WinSystem;

namespace CasualPoker.Social {
    public class SimpleSocialConflictResolver : ISocialConflictResolver
    {
		public void Resolve(ConflictPlayerData current, ConflictPlayerData another, 
            IGameDataController gameDataController, Action<int> onComplete)
        {
            var info = new SocialConflictWindowInfo(gameDataController, current, another, onComplete);
            Singleton<WinManager>.instance.ShowWindow(info);
        }
	}
}
