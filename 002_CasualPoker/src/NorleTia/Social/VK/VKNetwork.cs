using System;

namespace NorleTia.Social.VK
{
    /// <summary>
    /// The VK network, over the sign-in stand-in (no VK SDK exists here).
    /// </summary>
    public class VKNetwork : SNStandInNetwork
    {
        /// <summary>
        /// The VK access token expired and a new sign-in is needed. The stand-in's tokens never
        /// expire, so it is not raised here.
        /// </summary>
        public static event Action OnTokenHasExpired;

        public VKNetwork() : base(new SNStandInFactory(), new SNCommandPermissions())
        {
        }

        public override string name
        {
            get { return "vk"; }
        }
    }
}
