/*
 * Checks the connection by sending a ping every ten seconds and timing the pong. Start schedules a
 * repeating tick, and each tick sends a ping unless one is still pending. Each ping arms a
 * five-second warning and a fifteen-second error, and both are cancelled when the pong arrives. A
 * timed-out ping sets the Error state and reports PingTimeout to the error handler.
 */
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Network;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Ping
{
    public class PingController : BasePingController
    {
        const float WARNING_TIMEOUT = 5.0f;
        const float ERROR_TIMEOUT = 15.0f;
        const float PING_PERIOD = 10.0f;

        IErrorHandler _errorHandler;
        IPingSender _pingSender;
        
        float _lastPintSendTime;
        bool _isPingInProgress;

        /// <summary>
        /// Measured from startup on the real-time clock, so until the first ping it equals the
        /// whole time since startup.
        /// </summary>
        float lastPingDelta { get { return Time.realtimeSinceStartup - _lastPintSendTime; } }
        /// <summary>
        /// A non-null sender marks the controller as started; Reset clears it, so a second Reset
        /// does nothing.
        /// </summary>
        bool isActive { get { return !(_pingSender == null); } }

        public override void Start(IErrorHandler eh, IPingSender ps)
        {
            _errorHandler = eh;
            _pingSender = ps;

            Timer.instance.AddTickTimer(OnPingTick, PING_PERIOD);
        }

        public override void Reset()
        {
            if (isActive)
            {
                ResetPingState();
                ResetConnectionState();
                
                Timer.instance.Remove(OnPingTick);

                _pingSender = null;
                _errorHandler = null;
            }
        }

        bool IsNeedToSendNextPing()
        {
            // True when the last ping is over PING_PERIOD old, meaning the pong came back too late
            // for the regular tick.
            return lastPingDelta > PING_PERIOD;
        }

        void PongHandler()
        {
            ResetPingState();

            SetConnectionState(EConnectionState.Connected);

            // Example: a ping sent at 100 s with its pong at 112 s gives a delta of 12, which is
            // over 10, so the next ping goes out at once. The warning has already fired at 105 s.
            if(IsNeedToSendNextPing() && _pingSender.isActive)
            {
                SendPing();
            }
        }

        void OnPingTick()
        {
            // A tick during a pending ping is skipped, so at most one ping is ever unanswered.
            if (_isPingInProgress || false == _pingSender.isActive)
            {
                return;
            }

            SendPing();
        }

        void SendPing()
        {
            _isPingInProgress = true;
            
            _lastPintSendTime = Time.realtimeSinceStartup;

            Timer.instance.AddDelayCall(WarningTimeout, WARNING_TIMEOUT);
            Timer.instance.AddDelayCall(ErrorTimeout, ERROR_TIMEOUT);

            // Subscribed per ping and removed in ResetPingState, so each pong is handled once.
            _pingSender.OnPongReceived += PongHandler;
            _pingSender.SendPing();
        }

        private void WarningTimeout()
        {
            Debug.LogWarning("[PingController] WarningTimeout");
            SetConnectionState(EConnectionState.Warning);
        }

        private void ErrorTimeout()
        {
            SetConnectionState(EConnectionState.Error);

            _errorHandler.HandleError(E_ErrorCode.PingTimeout);
        }

        void ResetPingState()
        {
            _isPingInProgress = false;

            _pingSender.OnPongReceived -= PongHandler;

            Timer.instance.Remove(WarningTimeout);
            Timer.instance.Remove(ErrorTimeout);
        }
    }
}
