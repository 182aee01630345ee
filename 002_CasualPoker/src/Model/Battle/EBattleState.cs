/*
 * Battle stages declared in order: pre-deal steps, the poker streets, showdown and completed.
 */
namespace CasualPoker.Model.Battle
{
    public enum EBattleState
    {
        Undefined = 0,
        BeforeDeal = 1,
        BeforeDealConfirm = 2,
        Preflop = 3,
        Flop = 4,
        Turn = 5,
        River = 6,
        Showdown = 7,
        Completed = 8
    }
}
