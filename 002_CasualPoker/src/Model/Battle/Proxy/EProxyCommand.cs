/*
 * Proxy command kinds; Emoji is the only non-zero one.
 */
namespace CasualPoker.Model.Battle.Proxy
{
    public enum EProxyCommand
    {
        Undefined = 0,
        Emoji = 1
    }
}
