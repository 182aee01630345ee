/*
 * Receives a parameterless Restart call.
 */
namespace CasualPoker.View
{
    public interface IRestartListener
    {
        void Restart();
    }
}
