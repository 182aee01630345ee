using System;
using CasualPoker.Social;

namespace NorleTia.Social.VK
{
    /// <summary>
    /// The VK network, over the game's mock network (no VK SDK exists here).
    /// </summary>
    public class VKNetwork : MockNetwork
    {
        /// <summary>
        /// The VK access token expired and a new sign-in is needed. The mock's tokens never
        /// expire, so it is not raised here.
        /// </summary>
        public static event Action OnTokenHasExpired;

        public VKNetwork() : base("vk")
        {
        }
    }
}
