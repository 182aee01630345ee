/*
 * Old-user greeting: ShowGreeting starts it and GreetingComplete signals its end.
 */
using System;

namespace CasualPoker.Logic.Controllers.OldUser
{
    public interface IOldUserView
    {
        void ShowGreeting();
        event Action GreetingComplete;
    }
}
