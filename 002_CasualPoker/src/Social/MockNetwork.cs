/*
 * A social network that reports itself as not real and never initialized, with no valid session
 * and an empty access token. Its commands come from the static factory, or from a new MockFactory
 * when that field is null.
 */
using NorleTia.Social;
using CasualPoker.Model;
using CasualPoker.Logic.Controllers;
using CasualPoker.Dto.Response.Social;

namespace CasualPoker.Social
{
    public class MockNetwork : SNBaseNetwork
    {
        private string _name;

        /// <summary>
        /// The commands of the networks made from now on; null is MockFactory's. A test that needs a granted
        /// sign-in sets its own.
        /// </summary>
        public static ISNBaseFactory factory;

        /// <summary>
        /// A null permissions argument gets a default SNCommandPermissions.
        /// </summary>
        public MockNetwork(string name, SNCommandPermissions permissions = null) : base(factory ?? new MockFactory(), permissions ?? new SNCommandPermissions())
        {
            _name = name;
        }

        /// <summary>
        /// In SNManager, always false means a successful init ends in Initialized rather than an
        /// automatic login. It also means an Authorized state drops back to Initialized on the next
        /// network state change.
        /// </summary>
        public override bool isSessionValid
        {
            get
            {
                return false;
            }
        }

        public override bool isRealNetwork
        {
            get
            {
                return false;
            }
        }

        public override string accessToken
        {
            get
            {
                return string.Empty;
            }
        }

        public override string name
        {
            get
            {
                return _name;
            }
        }

        protected override bool initialized
        {
            get
            {
                return false;
            }
        }
    }
}
