/*
 * Wraps device sign-in in a small state machine. Authenticate moves from Undefined or AuthError to
 * Authenticating, calls the platform's Init, and on success continues with Unity's
 * Social.localUser.Authenticate. A platform failure returns to Undefined, while the local-user
 * result sets AuthSuccess or AuthError; both paths raise OnAuthComplete with the outcome. SignOut
 * is allowed only after success and returns to Undefined.
 */
using System;
using UnityEngine;

namespace NorleTia.Social
{
    public class DeviceSocialNet
    {
        private readonly IDeviceSocialPlatform _platform;
        private EState _state;

        public DeviceSocialNet(IDeviceSocialPlatform platform)
        {
            _platform = platform;
        }

        #region Properties

        public EState state
        {
            get { return _state; }
        }

        /// <summary>
        /// Matches the states Authenticate accepts; calling it in any other state throws.
        /// </summary>
        public bool isCanCallAuth
        {
            get { return _state == EState.Undefined || _state == EState.AuthError; }
        }

        public bool isAuthSuccess
        {
            get { return _state == EState.AuthSuccess; }
        }

        /// <summary>
        /// Read from Unity's local user, not from the platform.
        /// </summary>
        public string userId
        {
            get { return UnityEngine.Social.localUser.id; }
        }

        public string userToken
        {
            get { return _platform.userToken; }
        }

        #endregion

        #region Auth

        public event Action<bool> OnAuthComplete;

        public void Authenticate()
        {
            if (_state != EState.Undefined && _state != EState.AuthError)
            {
                throw new Exception("[DeviceSocialNet] can't call Authenticate() twice");
            }

            _state = EState.Authenticating;
            _platform.Init(InnerAuth);
        }

        #endregion

        #region SignOut

        public event Action OnSignOutComplete;

        public void SignOut()
        {
            if (!isAuthSuccess)
            {
                throw new Exception("[DeviceSocialNet] can't logout when not Auth");
            }

            // State is reset before the platform call and the event, so handlers already see
            // Undefined and may authenticate again.
            _state = EState.Undefined;
            _platform.SignOut();
            OnSignOutComplete.Fire();
        }

        #endregion


        #region Private

        private void InnerAuth(bool success)
        {
            if (success)
            {
                // Second stage; its result arrives in OnAuthCompleteHandler.
                UnityEngine.Social.localUser.Authenticate(OnAuthCompleteHandler);
            }
            else
            {
                // A platform failure returns to Undefined rather than AuthError; isCanCallAuth is
                // true in both states.
                _state = EState.Undefined;
                OnAuthComplete.Fire(false);
            }
        }

        private void OnAuthCompleteHandler(bool success, string error)
        {
            _state = success ? EState.AuthSuccess : EState.AuthError;
            if (success)
            {
                var user = UnityEngine.Social.localUser;
                Debug.LogFormat("[DeviceSocialNet] auth complete: {0}, {1}", user.id, user.userName);
            }
            else
            {
                Debug.LogErrorFormat("[DeviceSocialNet] auth error: {0}", error);
            }

            OnAuthComplete.Fire(success);
        }

        #endregion


        public enum EState
        {
            Undefined,
            Authenticating,
            AuthError,
            AuthSuccess,
        }
    }
}
