/*
 * Holds the connection state shared by ping controllers and raises OnConnectionStateChanged when
 * it changes. Subclasses start and reset the pinging and report what they find through
 * SetConnectionState.
 */
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Network;
using System;

namespace CasualPoker.Logic.Controllers.Ping
{
    public abstract class BasePingController : IPingController
    {
        public event Action<EConnectionState> OnConnectionStateChanged;
        
        public EConnectionState connectionState { get { return _connectionState; } }
        
        EConnectionState _connectionState;

        public abstract void Start(IErrorHandler eh, IPingSender ps);
        
        public abstract void Reset();

        protected void ResetConnectionState()
        {
            // Sets the state back to Undefined silently, so subscribers get no event for a reset.
            _connectionState = EConnectionState.Undefined;
        }

        protected void SetConnectionState(EConnectionState state)
        {
            // Repeating the same state raises no event, so subscribers only see transitions.
            if (_connectionState != state)
            {
                _connectionState = state;
                OnConnectionStateChanged.Fire(_connectionState);
            }
        }
    }
}
