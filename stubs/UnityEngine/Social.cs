// Stand-in for Unity's Social (UnityEngine): the active social platform; by default no sign-in is ever granted.
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Social {
        private static ISocialPlatform s_active;

        /// <summary>The platform set by a plugin; by default a local one that never signs in.</summary>
        public static ISocialPlatform Active {
            get { return s_active ?? (s_active = new Local()); }
            set { s_active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}
