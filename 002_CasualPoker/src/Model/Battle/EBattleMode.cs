/*
 * Battle modes whose Description attributes hold text such as pvp_rating for Rating; Undefined has
 * no attribute.
 */
using System.ComponentModel;

namespace CasualPoker.Model.Battle
{
    public enum EBattleMode
    {
        Undefined = 0,
        [Description("pvp_rating")]
        Rating = 1,
        [Description("pvp_friends")]
        Friends = 2,
        [Description("tutorial")]
        Tutorial = 3,
        [Description("start")]
        Start = 4,
    }
}
