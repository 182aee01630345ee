/*
 * Clan roles numbered upward from Member to Leader; the Description for Coleader is spelled
 * Co-leader, with a hyphen.
 */
using System.ComponentModel;

namespace CasualPoker.Model.Clans
{
    public enum ClanRole
    {
        undefined = 0,
        [Description("Member")] Member = 1,
        [Description("Elder")] Elder = 2,
        [Description("Co-leader")] Coleader = 3,
        [Description("Leader")] Leader = 4
    }
}
