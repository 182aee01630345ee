/*
 * Asks the name provider for a user name and completes with success only once a valid name
 * arrives. An invalid name shows an error and asks again with an empty field, looping until a
 * valid name or a cancel. A cancel terminates the state, which hides the provider and detaches
 * handlers without calling the completion callback. So this state never reports failure.
 */
using System;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.States
{
    public class EnterUserNameState : GameState
    {
        bool _isRequired;
        INameProvider _nameProvider;
        
        public EnterUserNameState(Action<bool> onComplete, INameProvider nameProvider, bool isRequired):base(onComplete)
        {
            _isRequired = isRequired;
            _nameProvider = nameProvider;
        }

        public override EGameState state => EGameState.EnterUserName;

        public override void Run()
        {
            _nameProvider.OnNameReceived += OnNameReceived;
            _nameProvider.OnCancelled += Terminate;
            _nameProvider.RequestName(_isRequired, GetOldName());
        }
        
        protected override void Clear()
        {
            _nameProvider.OnNameReceived -= OnNameReceived;
            _nameProvider.OnCancelled -= Terminate;
            _nameProvider.Hide();
        }
        
        void OnNameReceived()
        {
            if (_nameProvider.isValidName) {
                Finish(true);
            }
            else {
                _nameProvider.ShowBadNameError();
                _nameProvider.RequestName(_isRequired, String.Empty);
            }
        }

        /// <summary>
        /// Pre-fills the authenticated platform local user's name, but only when a name is
        /// required; otherwise the field starts empty.
        /// </summary>
        string GetOldName()
        {
            string result = String.Empty;
            if (_isRequired) {
                var user = UnityEngine.Social.localUser;
                if (user != null && user.authenticated) {
                    result = user.userName;
                }
            }
            return result;
        }
    }
}
