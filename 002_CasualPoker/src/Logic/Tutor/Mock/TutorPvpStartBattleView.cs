/*
 * Acts as a PvP start-battle view for the tutorial without starting a real search.
 * RequestPvpBattle only stores its arguments for a later replay, state and opponent updates do
 * nothing, and the battle mode always reads Tutorial. CallOnReadyToStartBattle lets tutorial code
 * raise the ready event by hand.
 */
namespace CasualPoker.Logic.Tutor.Mock
{
	using System;
	using CasualPoker.Dto.Request.Main;
	using CasualPoker.Dto.Response;
	using CasualPoker.Logic.Controllers;
	using CasualPoker.Model;
	using CasualPoker.Model.Battle;

	public class TutorPvpStartBattleView : IPvpStartBattleView
	{
		public struct LastRequestData
		{
			public EBattleMode mode;
			public IGameDataController gameData;
			public User user;
			public int arenaId;
		}

		/// <summary>
		/// Overwritten field by field on each request; before the first one, every field holds its
		/// default value.
		/// </summary>
		private LastRequestData _lastRequestData;

		public TutorPvpStartBattleView()
		{
		}

		public LastRequestData lastRequestData
		{
			get { return _lastRequestData; }
		}

		private void DummyRequestBattle()
		{
			this.OnRequestPvpBattle.Fire();
		}

		private void DummySendCancel()
		{
			this.OnSendCancel.Fire();
		}

#region IPvpStartBattleView

		public event Action OnRequestPvpBattle;
		public event Action OnSendCancel;
		public event Action OnReadyToStartBattle;

		public void UpdateState(EPvpGameStartState state)
		{
		}

		public void OpponentFound(FoundPlayerData opponentData)
		{
		}

		public EBattleMode battleMode
		{
			get { return EBattleMode.Tutorial; }
		}

		public int arenaId
		{
			// Reports the arena of the last recorded request rather than a value of its own.
			get { return _lastRequestData.arenaId; }
		}

		public void RequestPvpBattle(EBattleMode mode, IGameDataController gameData, User u,
			int arenaId)
		{
			// Each call replaces all four fields, so only the latest request can be replayed.
			_lastRequestData.mode = mode;
			_lastRequestData.gameData = gameData;
			_lastRequestData.user = u;
			_lastRequestData.arenaId = arenaId;
		}
#endregion

		public void CallOnReadyToStartBattle()
		{
			this.OnReadyToStartBattle.Fire();
		}
	}
}
