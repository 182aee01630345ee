/*
 * Connection health as an EConnectionState, running from Undefined through Connected and Warning
 * to Error, with an event that carries the new state.
 */
using System;

namespace CasualPoker.Logic.Controllers.Ping
{

    public enum EConnectionState
    {
        Undefined = 0,
        Connected = 1,
        Warning = 2,
        Error = 3
    }

    public interface IPingController
    {
        EConnectionState connectionState { get; }
        event Action<EConnectionState> OnConnectionStateChanged;
    }
}
