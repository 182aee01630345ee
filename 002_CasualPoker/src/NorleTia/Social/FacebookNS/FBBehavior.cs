using CasualPoker.Social;

namespace NorleTia.Social.FacebookNS
{
    /// <summary>
    /// The Facebook network, over the game's mock network (no Facebook SDK exists here).
    /// </summary>
    public class FBBehavior : MockNetwork
    {
        public FBBehavior(FBCommandPermissions permissions) : base("fb", permissions)
        {
        }
    }
}
