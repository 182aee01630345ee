/*
 * Asks the additional-data controller for data, passing resetAll through, and finishes with true
 * when OnDataReady fires.
 */
using System;

namespace CasualPoker.Logic.Controllers.States
{
	public class RequestGameDataState : GameState
	{
		private readonly IAdditionalDataController _dataController;
		/// <summary>
		/// Fixed by whoever creates the state; its effect lies in RequestData.
		/// </summary>
		private readonly bool _resetAll;

		public RequestGameDataState(Action<bool> onComplete, IAdditionalDataController dataController, bool resetAll)
		: base(onComplete)
		{
			_dataController = dataController;
			_resetAll = resetAll;
		}

		public override EGameState state
		{
			get { return EGameState.RequestAdditionalData; }
		}

		public override void Run()
		{
			_dataController.OnDataReady += DataReadyHandler;
			_dataController.RequestData(_resetAll);
		}

		protected override void Clear()
		{
			_dataController.OnDataReady -= DataReadyHandler;
		}

		private void DataReadyHandler()
		{
			Finish(true);
		}
	}
}
