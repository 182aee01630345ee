namespace NorleTia.Social
{
    /// <summary>
    /// A command that lists the friends who can be invited page by page. No network of this game
    /// makes one.
    /// </summary>
    public abstract class SNFriendsToInvitePagedCommand : SNBaseCommand
    {
    }
}
