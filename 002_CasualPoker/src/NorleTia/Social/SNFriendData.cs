namespace NorleTia.Social
{
    /// <summary>
    /// A friend who already plays, known by their id in the network.
    /// </summary>
    public class SNFriendData
    {
        public string id;
    }
}
