namespace NorleTia.Social.FacebookNS
{
    /// <summary>
    /// The Facebook network. No Facebook SDK exists here: its requests go to a stand-in
    /// (standIn), which refuses sign-in unless a test grants it.
    /// </summary>
    public class FBBehavior : SNBaseNetwork
    {
        private readonly SNStandInFactory _standIn;

        public FBBehavior(FBCommandPermissions permissions) : this(new SNStandInFactory(), permissions)
        {
        }

        private FBBehavior(SNStandInFactory standIn, FBCommandPermissions permissions) : base(standIn, permissions)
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
            get { return "fb"; }
        }

        protected override bool initialized
        {
            get { return _standIn.initialized; }
        }
    }
}
