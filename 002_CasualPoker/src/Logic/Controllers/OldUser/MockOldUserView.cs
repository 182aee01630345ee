/*
 * Completes the greeting at once and in the same call, so a login flow waiting on it goes on with
 * nothing shown.
 */
using System;

namespace CasualPoker.Logic.Controllers.OldUser
{
    public class MockOldUserView : IOldUserView
    {
        public event Action GreetingComplete;

        public void ShowGreeting()
        {
            GreetingComplete.Fire();
        }
    }
}
