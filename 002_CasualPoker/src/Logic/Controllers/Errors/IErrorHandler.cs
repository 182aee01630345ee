/*
 * Error entry point that takes an E_ErrorCode and exposes the list of custom hooks.
 */
namespace CasualPoker.Logic.Controllers.Errors
{
    public interface IErrorHandler
    {
        ICustomHandlersList customHandlers { get; }
        void HandleError(E_ErrorCode info);
    }
}
