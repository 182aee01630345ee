/*
 * Ping contract: an active flag, SendPing, and OnPongReceived for replies.
 */
using System;

namespace CasualPoker.Network
{
    public interface IPingSender
    {
        bool isActive { get; }
        event Action OnPongReceived;
        void SendPing();
    }
}
