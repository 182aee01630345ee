/*
 * Bundles the command dispatcher, bank controller and event controller behind one interface for
 * purchase code.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Controllers.Events;

namespace CasualPoker.Purchases
{
    public interface IPurchaseUser
    {
        ICommandDispatcher commandDispatcher { get; }
        IBankController bankController { get; }
        IEventController eventController { get; }

    }
}
