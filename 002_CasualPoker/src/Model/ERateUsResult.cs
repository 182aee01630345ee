/*
 * Rate-us outcomes; cancel is zero, so a default value means cancel.
 */
namespace CasualPoker.Model
{
    public enum ERateUsResult
    {
        cancel = 0,
        late = 1,
        rate = 2
    }
}
