namespace NorleTia.Social
{
    /// <summary>
    /// A social network whose SDK doesn't exist here: its requests go to a stand-in (standIn),
    /// which refuses sign-in unless a test grants it.
    /// </summary>
    public abstract class SNStandInNetwork : SNBaseNetwork
    {
        private readonly SNStandInFactory _standIn;

        protected SNStandInNetwork(SNStandInFactory standIn, SNCommandPermissions permissions) : base(standIn, permissions)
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

        protected override bool initialized
        {
            get { return _standIn.initialized; }
        }
    }
}
