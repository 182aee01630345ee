using System;

namespace NorleTia.Social
{
    /// <summary>
    /// The device's own sign-in platform, as DeviceSocialNet drives it.
    /// </summary>
    public interface IDeviceSocialPlatform
    {
        string userToken { get; }

        /// <summary>
        /// Prepares the platform; onComplete gets whether the platform may go on to sign in.
        /// </summary>
        void Init(Action<bool> onComplete);

        void SignOut();
    }
}
