/*
 * Static singleton that drives sign-in to the device social network through AndroidSocialPlatform.
 * Once signed in, it sends a LoginBySocial command to the game server through the dispatcher it
 * registers with. Activate creates the instance, which tries again on every game state change
 * until it sends the social info or the user declines. A refusal or logout is stored in
 * PlayerPrefs as a canceled flag that stops automatic attempts; Authorize clears the flag and
 * subscribes again. OnAuthStateChanged fires after each auth result or logout.
 */
using System;
using NorleTia;
using NorleTia.Social;
using CasualPoker.Dto.Request.Social;
using CasualPoker.Dto.Response;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Dispatcher;
using CasualPoker.Logic.Controllers.States;
using static CasualPoker.Model.CommandType;
using UnityEngine;

namespace CasualPoker.Social
{
    /// <summary>
    ///  Менеджер авторизации в соц. сети устройства.
    /// </summary>
    public class DeviceSNManager : BaseDispatcherHolder
    {
        /// <summary>
        /// Replaced by each Activate call; the static Authorize, Logout and isAuthenticated act on
        /// the latest instance.
        /// </summary>
        private static DeviceSNManager _sInstance;

        private const string GPGS_CANCELED_KEY = "gpgs_canceled";

        private readonly MainController _mainController;
        private readonly DeviceSocialNet _deviceSN;

        private DeviceSNManager(MainController mc)
        {
            _mainController = mc;
            _deviceSN = new DeviceSocialNet(new AndroidSocialPlatform());
            _mainController.OnGameStateChanged += OnGameStateChanged;
            _mainController.AddDispatcherHolder(this);
        }

        public static bool isAuthenticated
        {
            get { return _sInstance != null && _sInstance._deviceSN.isAuthSuccess; }
        }

        public static event Action OnAuthStateChanged;

        /// <summary>
        /// Делает попытку анонимный авторизации в соц. сети устройства
        /// </summary>
        public static void Activate(MainController mc)
        {
            _sInstance = new DeviceSNManager(mc);
        }

        /// <summary>
        /// Делает попытку авторизации в соц. сети устройства
        /// </summary>
        public static void Authorize()
        {
            if (_sInstance != null)
                _sInstance.CallAuth(true);
            else
                Debug.LogError("[DeviceSNManager] Authorize() _sInstance is null");
        }

        /// <summary>
        /// Разавторизует пользователя
        /// </summary>
        public static void Logout()
        {
            if (_sInstance != null)
                _sInstance.CallLogout();
            else
                Debug.LogError("[DeviceSNManager] Logout() _sInstance is null");
        }

        private bool _canAuth
        {
            get { return _deviceSN.isCanCallAuth; }
        }

        /// <summary>
        /// True only when the key exists and holds 1; Authorize deletes it.
        /// </summary>
        private bool _cancelledMode
        { get { return PlayerPrefs.HasKey(GPGS_CANCELED_KEY) && PlayerPrefs.GetInt(GPGS_CANCELED_KEY) == 1; } }
        public override bool requireAuthorization
        {
            get { return true; }
        }

        protected override void HandleResponse(ResponseDto dto)
        {
        }

        /// <summary>
        /// Registers for no server commands, and HandleResponse ignores responses; the holder is
        /// used only to send LoginBySocial.
        /// </summary>
        protected override EClientCommand[] commands
        { get { return BaseDispatcherHolder.EMPTY_COMMANDS; } }

        private void OnGameStateChanged(EGameState s)
        {
            CallAuth();
        }

        private void CallAuth(bool forcedAuth = false)
        {
            // While the canceled flag is set, automatic attempts also unsubscribe from state
            // changes; only a forced call from Authorize gets past this.
            if (_cancelledMode && !forcedAuth)
            {
                ClearActiveState();
                return;
            }

            if (forcedAuth)
            {
                // Removing before adding leaves exactly one subscription, whether or not the
                // handler was already attached.
                _mainController.OnGameStateChanged -= OnGameStateChanged;
                _mainController.OnGameStateChanged += OnGameStateChanged;
                PlayerPrefs.DeleteKey(GPGS_CANCELED_KEY);
            }

            // Needs a dispatcher and one of the listed game states. Otherwise nothing happens, and
            // the next state change tries again if still subscribed.
            if (IsCanSendSocialInfo())
            {
                if (_canAuth)
                {
                    // Subscribed for each attempt and removed again in OnAuthComplete, so a result
                    // is handled only once.
                    _deviceSN.OnAuthComplete += OnAuthComplete;
                    _deviceSN.Authenticate();
                }
                else if (_deviceSN.isAuthSuccess)
                {
                    SendSocialInfo();
                }
            }
        }

        private void OnAuthComplete(bool success)
        {
            _deviceSN.OnAuthComplete -= OnAuthComplete;

            if (success)
            {
                if (IsCanSendSocialInfo())
                {
                    SendSocialInfo();
                }
            }
            else
            {
                // A failed or refused sign-in sets the canceled flag, so later state changes no
                // longer prompt automatically.
                PlayerPrefs.SetInt(GPGS_CANCELED_KEY, 1);
                ClearActiveState();
            }

            OnAuthStateChanged.Fire();
        }

        private void CallLogout()
        {
            if (isAuthenticated)
            {
                _deviceSN.OnSignOutComplete += OnLogout;
                _deviceSN.SignOut();
            }
        }

        private void OnLogout()
        {
            PlayerPrefs.SetInt(GPGS_CANCELED_KEY, 1);
            _deviceSN.OnSignOutComplete -= OnLogout;
            OnAuthStateChanged.Fire();
        }

        private void SendSocialInfo()
        {
            // After social info is sent once, the manager stops reacting to state changes.
            ClearActiveState();

            string socialNetKey = "undefined";

            // The key always ends up as "google".
            socialNetKey = "google";

            SendCommand(new LoginBySocial(socialNetKey, _deviceSN.userId, _deviceSN.userToken, 0, null));
        }

        private bool IsCanSendSocialInfo()
        {
            if (hasDispatcher)
            {
                // Only these states allow sending; any other state returns false.
                switch (_mainController.gameState)
                {
                    case EGameState.RequestAdditionalData:
                    case EGameState.ResumeBattle:
                    case EGameState.StartFirstBattle:
                    case EGameState.MainMenu:
                    case EGameState.BattleInProgress:
                        return true;
                }
            }

            return false;
        }

        private void ClearActiveState()
        {
            _mainController.OnGameStateChanged -= OnGameStateChanged;
        }
    }
}
