/*
 * States passed to IPvpStartBattleView.UpdateState, running from Wait to CleanUp.
 */
namespace CasualPoker.Model
{
    public enum EPvpGameStartState
    {
        Undefined = 0,
        Wait = 1,
        Timeout = 2,
        Error = 3,
        CleanUp = 4,
    }
}
