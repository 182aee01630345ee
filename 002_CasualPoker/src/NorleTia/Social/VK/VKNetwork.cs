using System;

namespace NorleTia.Social.VK
{
    /// <summary>
    /// The VK network. No VK SDK exists here: its requests go to a stand-in (standIn), which
    /// refuses sign-in unless a test grants it.
    /// </summary>
    public class VKNetwork : SNBaseNetwork
    {
        private readonly SNStandInFactory _standIn;

        /// <summary>
        /// The VK access token expired and a new sign-in is needed. The stand-in's tokens never
        /// expire, so it is not raised here.
        /// </summary>
        public static event Action OnTokenHasExpired;

        public VKNetwork() : this(new SNStandInFactory())
        {
        }

        private VKNetwork(SNStandInFactory standIn) : base(standIn, new SNCommandPermissions())
        {
            _standIn = standIn;
        }

        public SNStandInFactory standIn
        {
            get { return _standIn; }
        }

        public override bool isSessionValid
        {
            get { return !string.IsNullOrEmpty(_standIn.sessionToken); }
        }

        public override bool isRealNetwork
        {
            get { return true; }
        }

        public override string accessToken
        {
            get { return _standIn.sessionToken ?? string.Empty; }
        }

        public override string name
        {
            get { return "vk"; }
        }

        protected override bool initialized
        {
            get { return _standIn.initialized; }
        }
    }
}
