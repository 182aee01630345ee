// Stand-in for Unity's social platform types (UnityEngine.SocialPlatforms): a local platform whose user is never signed in.
using System;

namespace UnityEngine.SocialPlatforms {
    public interface ISocialPlatform {
        ILocalUser localUser { get; }
    }

    public interface IUserProfile {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile {
        bool authenticated { get; }
        void Authenticate(Action<bool, string> callback);
    }

    /// <summary>No sign-in service here: Authenticate answers false on the next frame.</summary>
    public class Local : ISocialPlatform {
        private readonly LocalUser _user = new LocalUser();

        public ILocalUser localUser { get { return _user; } }

        private sealed class LocalUser : ILocalUser {
            public string userName { get { return string.Empty; } }
            public string id { get { return "0"; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool, string> callback) { EngineHost.Post(() => callback(false, "No social platform")); }
        }
    }
}
