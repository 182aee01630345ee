namespace NorleTia.Social
{
    /// <summary>
    /// The permissions a network asks for; by default none.
    /// </summary>
    public class SNCommandPermissions
    {
        public virtual string[] GetLoginPermissions()
        {
            return new string[0];
        }
    }
}
