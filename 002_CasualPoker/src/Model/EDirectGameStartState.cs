/*
 * States passed to IDirectStartBattleView.UpdateState, with Undefined as zero.
 */
namespace CasualPoker.Model
{
    public enum EDirectGameStartState
    {
        Undefined = 0,
        Wait = 1,
        Cancel = 2,
        Confirm = 3,
        Timeout = 4,
        Error = 5,
    }
}
