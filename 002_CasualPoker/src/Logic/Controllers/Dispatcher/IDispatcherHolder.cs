/*
 * Lets a holder receive or reset a dispatcher and declare whether it needs authorization.
 */
namespace CasualPoker.Logic.Controllers.Dispatcher
{
    public interface IDispatcherHolder
    {
        bool requireAuthorization { get; }
        void SetDispatcher(ICommandDispatcher dispatcher);
        void ResetDispatcherField();
    }
}
