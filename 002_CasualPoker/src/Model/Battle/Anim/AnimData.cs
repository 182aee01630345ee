/*
 * Three enums classify battle animations: where an effect lands, which kind of animation plays and
 * which card zone is involved. Each enum reserves zero for Undefined.
 */
namespace CasualPoker.Model.Battle.Anim
{
    public enum EAnimPlace
    {
        Undefined = 0,
        UserMana = 1,
        UserCash = 2,
        RivalMana = 3,
        RivalCash = 4,
        Ability = 5,
        Bank = 6,
        UserHeroAbility = 7,
        RivalHeroAbility = 8
    }

    public enum EAnimType
    {
        Undefined = 0,
        CardRemove = 1,
        CardAdd = 2,
        CardReplace = 3,
        CardMove = 4,
        ManaMove = 5,
        CashMove = 6,
        AbilityApply = 7,
        HeroForce = 8,
        CardBurn = 9
    }

    public enum ECardPlace
    {
        Undefined = 0,
        Board = 1,
        User = 2,
        Opponent = 3
    }
}
