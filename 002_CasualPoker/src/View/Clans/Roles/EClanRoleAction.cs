/*
 * Role actions; Promote is zero and therefore the default, since there is no Undefined entry.
 */
namespace CasualPoker.View.Clans.Roles
{
    public enum EClanRoleAction
    {
        Promote = 0,
        Demote = 1,
        Kick = 2,
        MakeALeader = 3
    }
}
