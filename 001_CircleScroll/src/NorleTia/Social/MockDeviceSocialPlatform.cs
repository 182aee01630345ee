/*
 * Test platform that reports success to Init synchronously, so sign-in goes straight to the
 * local-user step, and returns a fixed token.
 */
using System;

namespace NorleTia.Social
{
    public class MockDeviceSocialPlatform : IDeviceSocialPlatform
    {
        public string userToken { get { return "mock_token"; } }

        public void Init(Action<bool> onComplete)
        {
            onComplete.Fire(true);
        }

        public void SignOut()
        {
        }
    }
}
