/*
 * Reasons an ability is disabled, numbered 0 to 12; the value no at 1 is distinct from undefined
 * at 0.
 */
namespace CasualPoker.Model.Battle.Ability
{
    public enum EDisableReason
    {
        undefined = 0,
        no = 1,
        nextAbility = 2,
        unknown = 3,
        opponentAction = 4,
        mana = 5,
        stack = 6,
        gameStateNotAction = 7,
        gameStateNotBeforeDeal = 8,
        byOpponent = 9, //it don't allow to do some actions
        domination = 10,
        mirrorEmpty = 11,
        alreadyUse = 12
    }
}
