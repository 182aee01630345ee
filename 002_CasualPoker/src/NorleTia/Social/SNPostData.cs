namespace NorleTia.Social
{
    /// <summary>
    /// A post to the user's feed. The game makes no posts, so no field of it is read.
    /// </summary>
    public class SNPostData
    {
    }
}
