namespace NorleTia.Social
{
    /// <summary>
    /// A friend who can be invited: the token the network needs for the invite, the name and the
    /// avatar address.
    /// </summary>
    public class SNInviteFriend
    {
        public readonly string inviteToken;
        public readonly string name;
        public readonly string avatarUrl;

        public SNInviteFriend(string inviteToken, string name, string avatarUrl)
        {
            this.inviteToken = inviteToken;
            this.name = name;
            this.avatarUrl = avatarUrl;
        }
    }
}
