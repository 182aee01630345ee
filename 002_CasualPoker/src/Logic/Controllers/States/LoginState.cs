/*
 * Login states share the flow in LoginState. Run builds a request through the subclass's
 * CreateRequest, passes it together with the old-user view to UserController.Init, and finishes
 * with true on OnInitComplete. The three subclasses differ only in the request: creating a user
 * from a name and language, logging in with a token, or fetching the profile.
 */
using System;
using CasualPoker.Dto.Request;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;

namespace CasualPoker.Logic.Controllers.States
{
	public class LoginByNameState : LoginState
	{
		private readonly string _name;
		private readonly string _lang;

		public LoginByNameState(Action<bool> onComplete, UserController userController, IOldUserView oldUserView, string name, string lang)
			: base(onComplete, userController, oldUserView)
		{
			_name = name;
			_lang = lang;
		}

		protected override BaseRequestDto CreateRequest()
		{
			return LoginNameRequestDto.UserCreate(_name, _lang);
		}
	}

	public class LoginByTokenState : LoginState
	{
		private readonly string _token;

		public LoginByTokenState(Action<bool> onComplete, UserController userController, IOldUserView oldUserView, string token)
			: base(onComplete, userController, oldUserView)
		{
			_token = token;
		}

		protected override BaseRequestDto CreateRequest()
		{
			return new LoginRequestDto(_token);
		}
	}

	public class LoginGetProfileState : LoginState
	{
		public LoginGetProfileState(Action<bool> onComplete, UserController userController, IOldUserView oldUserView)
			: base(onComplete, userController, oldUserView)
		{
		}

		protected override BaseRequestDto CreateRequest()
		{
			return new BaseRequestDto(CommandType.EServerCommand.GetUserProfile);
		}
	}

	public abstract class LoginState : GameState
	{
		private readonly UserController _userController;
		private readonly IOldUserView _oldUserView;

		protected LoginState(Action<bool> onComplete, UserController userController, IOldUserView oldUserView)
			: base(onComplete)
		{
			_userController = userController;
			_oldUserView = oldUserView;
		}

		public override EGameState state
		{
			get { return EGameState.Login; }
		}

		/// <summary>
		/// Called once in each Run; each subclass returns a new request object.
		/// </summary>
		protected abstract BaseRequestDto CreateRequest();

		public override void Run()
		{
			// The handler is attached before Init, so a completion raised synchronously inside
			// Init still finishes the state.
			_userController.OnInitComplete += InitCompleteHandler;
			_userController.Init(CreateRequest(), _oldUserView);
		}

		protected override void Clear()
		{
			_userController.OnInitComplete -= InitCompleteHandler;
		}

		private void InitCompleteHandler()
		{
			Finish(true);
		}
	}
}
