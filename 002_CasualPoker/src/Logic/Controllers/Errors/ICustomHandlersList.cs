/*
 * Registry to which ICustomErrorHandler hooks are added and from which they are removed.
 */
namespace CasualPoker.Logic.Controllers.Errors
{
    public interface ICustomHandlersList
    {
        void AddHandler(ICustomErrorHandler ceh);
        void RemoveHandler(ICustomErrorHandler ceh);
    }
}
