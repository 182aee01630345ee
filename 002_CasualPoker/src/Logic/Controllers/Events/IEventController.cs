/*
 * Event controller contract: request events, register listeners as basic or info listeners, or
 * unregister them.
 */
namespace CasualPoker.Logic.Controllers.Events
{
    public interface IEventController
    {
        void RequestEvents();

        void RegisterBasicListener(IEventListener listener);
        void RegisterInfoListener(IEventListener listener);
        void UnregisterListener(IEventListener listener);

    }
}
