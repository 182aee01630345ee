/*
 * Maps startup game states to loading fractions, from 0 at Reset or Init up to 1 at MainMenu or
 * BattleInProgress; reaching 1 ends the base listener.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using UnityEngine;

namespace CasualPoker.View.GameLoading
{
	public class GameStartLoadProgress : ControllerStateListener
	{
		public GameStartLoadProgress(MainController mc) : base(mc)
		{
		}

		protected override float GetStateProgress(EGameState state)
		{
			switch (state)
			{
				case EGameState.Reset:
				case EGameState.Init:
					return 0f;
				case EGameState.SessionStart:
					return 0.25f;
				case EGameState.EnterUserName:
					return 0.5f;
				case EGameState.Login:
					return 0.6f;
				case EGameState.RequestAdditionalData:
					return 0.8f;
				case EGameState.ResumeBattle:
				case EGameState.StartFirstBattle:
					return 0.9f;
				case EGameState.MainMenu:
				case EGameState.BattleInProgress:
					return 1f;
			}

			// An unlisted state logs an error and reports 0, so progress can drop back and the
			// loader stays unfinished.
			Debug.LogError("[GameStartLoadProgress] unexpected state: " + state);
			return 0;
		}
	}
}
