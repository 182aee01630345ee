/*
 * Clan permissions with lowercase names and Undefined as zero.
 */
namespace CasualPoker.Model.Clans
{
    public enum ClanPermission
    {
        Undefined = 0,
        clan_edit = 1,
        member_accept = 2,
        member_kick = 3,
        demote = 4,
        promote = 5
    }
}
