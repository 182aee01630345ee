/*
 * Connects social sign-in to the server dispatcher. It sends login-by-social and avatar commands,
 * and re-raises each of the three subscribed social responses through OnServerCommand. When a
 * success response carries a token that differs from the saved one, it stores the token and
 * invokes the restart callback. SNManager listens to OnServerCommand and keeps only the responses
 * for its own network.
 */
using System;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Response.Social;
using CasualPoker.Dto.Request.Social;
using CasualPoker.Dto.Response;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Dispatcher;

namespace CasualPoker.Social
{
    public class SNDispatcherEvents : BaseDispatcherHolder
    {
        private readonly ITokenSaver _tokenSaver;
        private readonly Action _restartRequest;
        
        public event Action<SocialBaseResponseDto> OnServerCommand;

        public SNDispatcherEvents(ITokenSaver ts, Action restartRequest)
        {
            _tokenSaver = ts;
            _restartRequest = restartRequest;
        }

        public void SendLoginBySocial(LoginBySocial dto) {
			SendCommand(dto);
		}

        public void SendAvatar(string avatar)
        {
            SendCommand(new UserSetAvatar(avatar));
        }

        #region BaseHolder
        public override bool requireAuthorization { get { return true; } }

        /// <summary>
        /// Only these three response types are passed to HandleResponse.
        /// </summary>
        protected override EClientCommand[] commands
        {
            get
            {
                return new EClientCommand[] 
                {
					EClientCommand.ClientSocialConflict,
					EClientCommand.ClientSocialFail,
					EClientCommand.ClientSocialSuccess,
                };
            }
        }

        protected override void HandleResponse(ResponseDto dto)
        {
            var responce = dto as SocialBaseResponseDto;
			// Listeners run before the token check, so SNManager sees a success and sets
			// Authorized before any restart request fires.
			OnServerCommand.Fire(responce);

			if (dto.type == EClientCommand.ClientSocialSuccess)
            {
                CheckNewToken(dto as SocialSuccessResponceDto);
            }
        }
        #endregion

        private void CheckNewToken(SocialSuccessResponceDto dto)
        {
            UnityEngine.Debug.LogFormat("[CheckNewToken] has new: {0}", !String.IsNullOrEmpty(dto.token));
            // A restart happens only for a non-empty token that differs from the saved one;
            // receiving the same token again changes nothing.
            if (!String.IsNullOrEmpty(dto.token) && _tokenSaver.savedUserToken != dto.token)
            {
                _tokenSaver.SaveToken(dto.token);
                _restartRequest.Fire();
            }
        }
    }
}
