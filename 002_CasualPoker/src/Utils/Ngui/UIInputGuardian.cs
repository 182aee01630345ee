using UnityEngine;

namespace Utils.Ngui
{
    /// <summary>
    /// Keeps the UI input state sane across application pauses: when the application is paused
    /// (or loses focus) while a touch is held, the touch and the selection are dropped, so no
    /// press stays stuck and no object keeps the selection when the player comes back.
    /// </summary>
    public static class UIInputGuardian
    {
        private static GameObject s_host;

        /// <summary>
        /// Starts guarding; later calls do nothing while the guard lives.
        /// </summary>
        public static void Activate()
        {
            if (s_host != null)
            {
                return;
            }

            s_host = new GameObject("UIInputGuardian");
            Object.DontDestroyOnLoad(s_host);
            s_host.AddComponent<GuardBehaviour>();
        }

        private static void ResetInput()
        {
            UICamera.currentTouch = null;
            UICamera.selectedObject = null;
        }

        private class GuardBehaviour : MonoBehaviour
        {
            private void OnApplicationPause(bool paused)
            {
                if (paused)
                {
                    ResetInput();
                }
            }

            private void OnApplicationFocus(bool hasFocus)
            {
                if (!hasFocus)
                {
                    ResetInput();
                }
            }

            private void OnDestroy()
            {
                if (s_host == gameObject)
                {
                    s_host = null;
                }
            }
        }
    }
}
