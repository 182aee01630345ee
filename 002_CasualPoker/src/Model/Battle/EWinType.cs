/*
 * Win types; Fold, not an Undefined entry, is the zero default.
 */
namespace CasualPoker.Model.Battle
{
    public enum EWinType
    {
        Fold = 0,
        Cards = 1,
        Discard = 2,
        Prediction = 3
    }
}
