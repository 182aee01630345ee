/*
 * Commands that react to a timeout through HandleTimeout.
 */
namespace CasualPoker.View.Command.UserActionCommands
{
    public interface ITimeoutCommand
    {
        void HandleTimeout();
    }
}
