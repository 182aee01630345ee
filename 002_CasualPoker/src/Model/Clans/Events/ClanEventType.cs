/*
 * Clan feed event kinds numbered 0 to 15, covering messages, join requests and their outcomes,
 * membership changes, clan edits and battles. Messages and battle requests also have own variants.
 */
namespace CasualPoker.Model.Clans.Events
{
    public enum ClanEventType
    {
        Undefined = 0,
        user_message = 1,
        user_own_message = 2,
        join_request = 3,
        join_accept = 4,
        join_reject = 5,
        user_join = 6, 
        user_kick = 7,
        user_promote = 8,
        user_demote = 9,
        user_leave = 10,
        clan_edit = 11,
        battle_request = 12,
        battle_request_own = 13,
        battle = 14,
        battle_complete = 15
    }
}
