namespace NorleTia.Social.FacebookNS
{
    /// <summary>
    /// The permissions the Facebook network asks for; a game names its own by overriding.
    /// </summary>
    public class FBCommandPermissions : SNCommandPermissions
    {
    }
}
