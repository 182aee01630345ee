/*
 * Resolves a conflict between the current and another player's data, reporting an int through
 * onComplete.
 */
using CasualPoker.Logic.Controllers;
using System;

namespace CasualPoker.Social
{
	public interface ISocialConflictResolver
	{
		void Resolve (Model.Social.ConflictPlayerData current, Model.Social.ConflictPlayerData another, IGameDataController gameDataController, Action<int> onComplete);
	}
}
