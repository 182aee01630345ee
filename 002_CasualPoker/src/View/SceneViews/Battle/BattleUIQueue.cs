using CasualPoker.View.Command.UiCommands;

namespace CasualPoker.View.SceneViews.Battle
{
    /// <summary>
    /// The battle scene's queue of UI commands: each added command runs after the ones before it
    /// have finished.
    /// </summary>
    public interface BattleUIQueue
    {
        void AddUICommand(BaseUiCommand c);
    }
}
