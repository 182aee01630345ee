/*
 * Drives sign-in to one social network, Facebook or VK, picked by name, through a state machine.
 * Init starts the network under a timeout. A valid session, or an explicit Login, leads to loading
 * user data, which is then sent to the game server. The server's success, failure or conflict
 * reply decides the final state. A conflict goes to the injected resolver, and the profile id it
 * picks is sent back in a second login. The comparisons in Init, Login and Logout rely on
 * SNManagerStates being ordered by progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NorleTia.Social;
using NorleTia.Social.VK;
using NorleTia.Social.FacebookNS;
using CasualPoker.Model;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Request.Social;
using CasualPoker.Dto.Response.Social;
using CasualPoker.Logic.Controllers;

namespace CasualPoker.Social
{
    public class SNManager : ISNManager, IDisposable
    {
        /// <summary>
        /// Passed to the shared Timer in StartInit; if init has not succeeded by then,
        /// OnInitTimeout resets the manager.
        /// </summary>
        private const float INITIALIZATION_TIMEOUT = 25;
        /// <summary>
        /// Used only for Facebook, as the height given to FBPicture.
        /// </summary>
        private const int AVATAR_HEIGHT = 140;

        public readonly SNNames snName;

        private readonly User _user;

    	private readonly SNDispatcherEvents _dispatcherEvents;
    	private readonly ISocialConflictResolver _resolver;
        private readonly IGameDataController _gameDataController;

		private SNManagerStates _state;
        ISocialNetwork _network;

        public SNManager(string socialNet, User u, SNDispatcherEvents de, ISocialConflictResolver resolver, IGameDataController gameDataController)
        {
            _user = u;

            SNNames snn;
			// A name that fails to parse, or parses to a network with no case below, reaches
			// ProcessNotImplementedNetwork. That method throws, so construction stops before
			// _network is used.
			if (StringUtils.TryParseEnum(socialNet, out snn))
            {
                snName = snn;

                switch (snn)
                {
					case SNNames.fb:
                        FBPicture.SetPictureHeight(AVATAR_HEIGHT);
                        _network = new FBBehavior(new PokerFBPermissions());
						break;
					case SNNames.vk:
                        _network = new VKNetwork();
                        // This is a static event, so Dispose has to unsubscribe; it checks the
                        // network type to do so.
                        VKNetwork.OnTokenHasExpired += OnTokenHasExpired;
						break;
					default: ProcessNotImplementedNetwork(socialNet); break;
                }
            }
            else
            {
                ProcessNotImplementedNetwork(socialNet);
            }

            _network.OnStateChange += _network_OnStateChange;
            
            _resolver = resolver;
            _gameDataController = gameDataController;

            _dispatcherEvents = de;
            _dispatcherEvents.OnServerCommand += OnServerCommand;
        }
        
        #region ISNManager
		public event Action StateChanged;
		public SNNames name { get { return snName; } }
		public SNManagerStates state
        {
            get
            {
                return _state;
            }
            private set
            {
                // Setting the current state again is a no-op, so StateChanged listeners only see
                // real transitions.
                if (value != _state)
                {
                    Debug.Log(string.Format("[SNManager] state: {0} -> {1}", _state, value));
                    _state = value;
                    StateChanged.Fire();
                }
            }
        }

        public ISocialNetwork network { get { return _network; } }
        public SNUserData userData { get; private set; }
		#endregion
		public void Init()
        {
            // Starts only from NotInitialized. Calls during or after init are ignored. Reset
            // returns the state to NotInitialized, so Init can be called again after a failure or
            // timeout.
            if (state > SNManagerStates.NotInitialized) return;
            
            StartInit();
		}
        
        public void Login()
        {
            // Rejects NotInitialized and Initializing; a network must finish init before Login.
            if (state <= SNManagerStates.Initializing)
            {
                Debug.LogError("[SNManager] Not initialized");
                return;
            }

            state = SNManagerStates.Authorizing;
            _network.Login(OnLogin);
        }

        public void Logout()
        {
            // Allowed only from Authorized onward. The state is not changed here; a drop to
            // Initialized can come from _network_OnStateChange once the session is no longer
            // valid.
            if (state < SNManagerStates.Authorized)
            {
                Debug.LogError("[SNManager] Cannot logout - not authorized");
                return;
            }

            _network.Logout(null);
        }

		/// <summary>
		/// Resets and reloads all friends, then asks the network for the installed friends' data.
		/// Both lists are reported together. Invitables are read from the friends controller at the
		/// moment the second callback runs.
		/// </summary>
		public void GetFriendsData(Action<SNManagerFriendsData> onComplete)
        {
            Action<IList<SNFriendData>> onFriendsData = (IList<SNFriendData> friendDataList) =>
            {
                onComplete.Fire(new SNManagerFriendsData { invitables = _network.friendsController.allInviteFriends, installed = friendDataList });
            };

            Action callback = () =>
            {
                _network.GetFriendsData(onFriendsData);
            };

            _network.friendsController.ResetFriends();
            _network.friendsController.LoadAllFriends(callback);
        }

        public void InviteFriends(String[] inviteIds, String title, String message)
        {
            _network.friendsController.InviteFriends(inviteIds, title, message);
        }

        /// <summary>
        /// Unsubscribes from the dispatcher first. Reset returns the network and the state to
        /// NotInitialized, which raises StateChanged one last time if the state differed.
        /// </summary>
        public void Dispose()
        {
            _dispatcherEvents.OnServerCommand -= OnServerCommand;

            if (_network != null)
            {
                Reset();

                if (_network is VKNetwork)
                {
                    VKNetwork.OnTokenHasExpired -= OnTokenHasExpired;
                }                

                _network.OnStateChange -= _network_OnStateChange;
                _network = null;
            }
        }

        #region Change States
        /// <summary>
        /// Reacts only while Authorized. Calling Login again sends a VK token expiry back through
        /// OnLogin, user data and a new server login.
        /// </summary>
        void OnTokenHasExpired ()
        {
			if (state == SNManagerStates.Authorized)
            {
                state = SNManagerStates.Authorizing;
                _network.Login(OnLogin);
            }
        }

        void _network_OnStateChange()
		{
            // Only demotes from Authorized; in other states, network state changes are ignored.
            if (state == SNManagerStates.Authorized && !_network.isSessionValid)
			{
				state = SNManagerStates.Initialized;
			}
		}

        void StartInit()
        {
            state = SNManagerStates.Initializing;
            
            // The timer is added before Init so that an Init that completes synchronously can
            // still remove it in StopInitWith.
            Singleton<Timer>.instance.Add(OnInitTimeout, INITIALIZATION_TIMEOUT, -1);
            _network.Init(OnInitComplete);
        }

        void StopInitWith()
        {
            // The timer is removed only while Initializing, which is why callers run this before
            // changing the state.
            if (state == SNManagerStates.Initializing)
            {
                Singleton<Timer>.instance.Remove(OnInitTimeout);
            }
        }
        #endregion

        #region Events Handlers
        void OnInitTimeout()
        {
            Debug.LogError("[SNManager] Init Timeout");
            Reset();
        }

        void OnInitComplete(Boolean ok)
        {
            if (ok)
            {
                Debug.Log("[SNManager] Init succeeded");
                // Only VK records its first successful init in SocialCookies.
                if (snName == SNNames.vk)
                    SocialCookies.SetInit(snName);
                
                StopInitWith();
                
                // An existing session skips Login and goes straight to OnLogin with the stored
                // token. The state stays Initializing until user data and the server reply decide
                // it.
                if (_network.isSessionValid)
                {
                    OnLogin(_network.accessToken);
                }
                else
                {
                    state = SNManagerStates.Initialized;
                }
            }
            else
            {
                Debug.LogError("[SNManager] Init failed");
                Reset();
            }
        }

        void Reset()
        {
            // Order matters: StopInitWith checks for Initializing, so it must run before the state
            // is set to NotInitialized.
            _network.Reset();
            StopInitWith();
            state = SNManagerStates.NotInitialized;
        }

        void OnLogin(String token)
        {
            Debug.Log(string.Format("[SNManager] OnLogin(hasToken: {0})", !String.IsNullOrEmpty(token)));

            // An empty token means nobody signed in; the manager stays usable in Initialized.
            if (String.IsNullOrEmpty(token))
            {
                Debug.Log("Anonimous login - nothing todo");
                state = SNManagerStates.Initialized;
            }
            else
            {
                _network.LoadUserData(OnUserData);
            }
        }

        void OnUserData(SNUserData ud)
        {
            // Stored even when null; SendLoginBySocial reads the id and photo from it.
            userData = ud;

            if (ud != null)
            {
                Debug.Log(string.Format("[SNManager] OnUserData({0}) ", ud));
                SendLoginBySocial();
            }
            else
            {
                Debug.LogWarning("[SNManager] OnUserData(null) - login failed");
                state = SNManagerStates.Initialized;
            }
        }

        /// <summary>
        /// OnUserData uses the default 0; OnResolve passes the profile id the resolver chose. A
        /// non-empty photo URL also becomes the local player's avatar.
        /// </summary>
        void SendLoginBySocial(int user_id = 0)
        {
            if (!String.IsNullOrEmpty(userData.photoURL))
                _user.playerData.avatarUrl = userData.photoURL;

			_dispatcherEvents.SendLoginBySocial(new LoginBySocial(snName.ToString(),
				userData.id, _network.accessToken, user_id, userData.photoURL));
        }

        void OnServerCommand(SocialBaseResponseDto dto)
        {
            // Replies for another network are dropped by comparing the enum's name with the string
            // in the response.
            if (dto.snName != snName.ToString()) return;

            switch (dto.type)
            {
                case EClientCommand.ClientSocialConflict:
					OnConflict(dto);
                    break;
				case EClientCommand.ClientSocialFail:
					OnFail(dto);
					break;
				case EClientCommand.ClientSocialSuccess:
					OnSuccess(dto);
					break;
            }
        }
        #endregion

        #region Command Handlers
        void OnConflict(ResponseDto responce)
        {
            Debug.Log("[SNManager] ClientSocialConflict");
            // The state stays ConflictResolving until the server replies to the follow-up login
            // that OnResolve sends.
            state = SNManagerStates.ConflictResolving;

            var resp = (SocialConflictResponseDto)responce;
			_resolver.Resolve(resp.current, resp.another, _gameDataController, OnResolve);
        }

        void OnResolve(int profileId)
        {
            SendLoginBySocial(profileId);
        }

        void OnFail(ResponseDto responce)
        {
            Debug.LogError("[SNManager] ClientSocialFail");
            // A server failure signs out of the network and falls back to Initialized, so Login
            // can be tried again without a new Init.
            LogoutInternal();
        }

        void OnSuccess(ResponseDto responce)
        {
            Debug.Log("[SNManager] ClientSocialSuccess");
            state = SNManagerStates.Authorized;
        }
		#endregion
		
		void LogoutInternal()
        {
            _network.Logout(null);
            state = SNManagerStates.Initialized;
        }

        void ProcessNotImplementedNetwork(string socialNet)
        {
            throw new NotImplementedException(String.Format("SNManager({0})", socialNet));
        }
    }
}
