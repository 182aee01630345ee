/*
 * Card effects with uppercase Description strings, for example LOCK_VIEW for LockView; None has no
 * attribute.
 */
using System.ComponentModel;

namespace CasualPoker.Model.Battle
{
    public enum ECardEffect
    {
        None = 0,
        [Description("PEEP")] Peep = 1,
        [Description("LOCK")] Lock = 2,
        [Description("LOCK_VIEW")] LockView = 3,
        [Description("IGNORE_COMBO")] IgnoreCombo = 4
    }
}
