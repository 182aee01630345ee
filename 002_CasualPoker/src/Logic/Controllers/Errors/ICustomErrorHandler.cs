/*
 * Error hook that takes a raw int code, not E_ErrorCode, and returns whether it handled it.
 */
namespace CasualPoker.Logic.Controllers.Errors
{
    public interface ICustomErrorHandler
    {
        bool TryToHandleError(int code);
    }
}
