using System;
using System.Collections.Generic;

namespace NorleTia.Social
{
    /// <summary>
    /// A social network whose requests are commands from its factory. Each request runs as its
    /// own command; a command that fails answers its caller with the "nothing" value (false, an
    /// empty token, null user, no friends). Reset cancels every command still running.
    /// </summary>
    public abstract class SNBaseNetwork : ISocialNetwork
    {
        private readonly ISNBaseFactory _factory;
        private readonly SNCommandPermissions _permissions;
        private readonly SNFriendsController _friendsController;
        private readonly List<SNBaseCommand> _commands = new List<SNBaseCommand>();

        protected SNBaseNetwork(ISNBaseFactory factory, SNCommandPermissions permissions)
        {
            _factory = factory;
            _permissions = permissions;
            _friendsController = new SNFriendsController(this, factory);
        }

        public event Action OnStateChange;

        public abstract bool isSessionValid { get; }
        public abstract bool isRealNetwork { get; }
        public abstract string accessToken { get; }
        public abstract string name { get; }

        /// <summary>
        /// True once the network is ready, so Init has nothing more to do.
        /// </summary>
        protected abstract bool initialized { get; }

        public SNFriendsController friendsController
        {
            get { return _friendsController; }
        }

        public void Init(Action<bool> onComplete)
        {
            if (initialized)
            {
                onComplete.Fire(true);
                return;
            }

            Execute(_factory.GetInit(onComplete, _permissions.GetLoginPermissions()), () => onComplete.Fire(false));
        }

        public void Login(Action<string> onComplete)
        {
            Action<string> onLogin = token =>
            {
                OnStateChange.Fire();
                onComplete.Fire(token);
            };
            Execute(_factory.GetLogin(onLogin, _permissions.GetLoginPermissions()), () => onLogin(string.Empty));
        }

        public void Logout(Action onComplete)
        {
            Action onLogout = () =>
            {
                OnStateChange.Fire();
                onComplete.Fire();
            };
            Execute(_factory.GetLogout(onLogout), onLogout);
        }

        public void LoadUserData(Action<SNUserData> onComplete)
        {
            Execute(_factory.GetUserInfo(onComplete), () => onComplete.Fire(null));
        }

        public void GetFriendsData(Action<IList<SNFriendData>> onComplete)
        {
            Execute(_factory.GetFriendsData(onComplete), () => onComplete.Fire(new SNFriendData[0]));
        }

        public void Reset()
        {
            var commands = _commands.ToArray();
            _commands.Clear();
            foreach (var command in commands)
            {
                command.Cancel();
            }

            _friendsController.ResetFriends();
        }

        /// <summary>
        /// Runs a command of this network; onFailed runs if it fails.
        /// </summary>
        internal void Execute(SNBaseCommand command, Action onFailed)
        {
            _commands.Add(command);
            command.Execute(c =>
            {
                _commands.Remove(c);
                if (c.isFailed)
                {
                    onFailed.Fire();
                }
            });
        }
    }
}
