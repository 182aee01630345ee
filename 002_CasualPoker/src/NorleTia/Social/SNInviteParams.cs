namespace NorleTia.Social
{
    /// <summary>
    /// One invite: the invite tokens of the friends, its title and its message.
    /// </summary>
    public class SNInviteParams
    {
        public readonly string[] inviteIds;
        public readonly string title;
        public readonly string message;

        public SNInviteParams(string[] inviteIds, string title, string message)
        {
            this.inviteIds = inviteIds;
            this.title = title;
            this.message = message;
        }
    }
}
