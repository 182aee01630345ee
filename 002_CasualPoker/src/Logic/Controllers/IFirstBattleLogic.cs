/*
 * A single flag that tells whether a first battle must be started.
 */
namespace CasualPoker.Logic.Controllers
{
    public interface IFirstBattleLogic
    {
        bool isNeedToStartFirstBattle { get; }
    }
}
