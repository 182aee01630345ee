/*
 * Username prompt: RequestName takes whether entry is required and the previous name, with
 * OnNameReceived and OnCancelled as the outcome events.
 */
using System;

namespace CasualPoker.Logic.Controllers
{
    public interface INameProvider
    {
        string userName { get; }
        bool isValidName { get; }

        event Action OnNameReceived;
        event Action OnCancelled;

        void RequestName(bool isRequired, string oldName);
        void ShowBadNameError();
        void Hide();
    }
}
