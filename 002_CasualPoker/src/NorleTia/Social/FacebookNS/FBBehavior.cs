namespace NorleTia.Social.FacebookNS
{
    /// <summary>
    /// The Facebook network, over the sign-in stand-in (no Facebook SDK exists here).
    /// </summary>
    public class FBBehavior : SNStandInNetwork
    {
        public FBBehavior(FBCommandPermissions permissions) : base(new SNStandInFactory(), permissions)
        {
        }

        public override string name
        {
            get { return "fb"; }
        }
    }
}
