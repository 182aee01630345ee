using NorleTia.Social;
using CasualPoker.Model;
using CasualPoker.Logic.Controllers;
using CasualPoker.Dto.Response.Social;

namespace CasualPoker.Social
{
    public class MockNetwork : SNBaseNetwork
    {
        private string _name;

        public MockNetwork(string name) : base(new MockFactory(), new SNCommandPermissions())
        {
            _name = name;
        }

        /// <summary>
        /// Always false, so SNManager never takes the auto-login path after init.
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

        /// <summary>
        /// Always false; only the name given to the constructor varies between instances.
        /// </summary>
        protected override bool initialized
        {
            get
            {
                return false;
            }
        }
    }
}
