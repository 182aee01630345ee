/*
 * AbilityNested takes the implicit value 1, following Undefined at 0.
 */
namespace CasualPoker.Model.Battle.Ability.Params
{
    public enum EAbilityParams
    {
        Undefined = 0,
        AbilityNested
    }
}
