/*
 * View hook with a single CheckNews call that returns nothing.
 */
namespace CasualPoker.Logic.Controllers.News
{
    public interface INewsView
    {
        void CheckNews();
    }
}
