/*
 * Runs a nested name-entry state. When that state completes, it sends an update-name request with
 * the provider's current userName and finishes with true.
 */
using System;
using CasualPoker.Dto.Request.Main;

namespace CasualPoker.Logic.Controllers.States
{
	public class UpdateUserName : BaseState
	{
		private readonly bool _isRequired;
		private readonly INameProvider _nameProvider;
		private readonly ICommandDispatcher _commandDispatcher;
		private EnterUserNameState _enterNameState;

		public UpdateUserName(Action<bool> onComplete, INameProvider np, ICommandDispatcher cd, bool isRequired)
			: base(onComplete)
		{
			_nameProvider = np;
			_commandDispatcher = cd;
			_isRequired = isRequired;
		}

		public override void Run()
		{
			_enterNameState = new EnterUserNameState(OnEnterNameComplete, _nameProvider, _isRequired);
			_enterNameState.Run();
		}

		protected override void Clear()
		{
			// Terminates the nested state only if it is still running; the completion handler sets
			// the field to null first.
			if(_enterNameState != null)
			{
				_enterNameState.Terminate();
				_enterNameState = null;
			}
		}

		/// <summary>
		/// The nested state's success flag is not checked, so the name is sent in either case.
		/// </summary>
		private void OnEnterNameComplete(bool success)
		{
			_enterNameState = null;
			var dto = LoginNameRequestDto.UpdateName(_nameProvider.userName);
			_commandDispatcher.SendCommand(dto);
			Finish(true);
		}
	}
}
