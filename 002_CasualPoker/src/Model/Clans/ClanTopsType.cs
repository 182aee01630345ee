/*
 * Scopes for clan tops, global or country, with undefined as zero.
 */
namespace CasualPoker.Model.Clans
{

    public enum ClanTopsType
    {
        undefined = 0,
        global = 1,
        country = 2
    }
}
