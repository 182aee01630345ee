/*
 * Rating scopes; Unknown, not Undefined, is the zero default.
 */
namespace CasualPoker.Model.Ratings
{
    public enum RatingsType
    {
        Unknown = 0,
        Global = 1,
        Country = 2,
        Friends = 3
    }
}
