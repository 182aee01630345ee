/*
 * Error display contract; OnViewComplete reports which E_ErrorCode has finished displaying.
 */
using System;
namespace CasualPoker.Logic.Controllers.Errors
{
    public interface IErrorView
    {
        event Action<E_ErrorCode> OnViewComplete;

        void ShowError(E_ErrorCode info);
    }
}
