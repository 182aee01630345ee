/*
 * Registers the windows assigned in the inspector with the shared WinManager when the object
 * wakes, and unregisters them when it is destroyed.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace NorleTia.WinSystem {
   public  class WindowRegistrator : MonoBehaviour {
        #region INSPECTOR

        public BaseWindowToRegister[] SceneWindows;

        #endregion
        #region CACHE

        /// <summary>
        /// Holds only the types this component itself registered, so OnDestroy never unregisters a
        /// type that another registrator owns.
        /// </summary>
        private readonly List<WindowType> _registeredTypes = new List<WindowType>(16);

        #endregion

        [UsedImplicitly]
        private void Awake()
        {
            var wm = WinManager.instance;
            _registeredTypes.Clear();
            
            foreach (var wnd in SceneWindows)
            {
                // Empty inspector slots are logged with scene and object name, then skipped.
                if (wnd == null)
                {
                    Log.Warning("[WindowRegistrator] Zero window in scene: {0} object: {1}", gameObject.scene.name,gameObject.name);
                    continue;
                }

                // A type that is already present is reported and skipped, leaving the earlier
                // registration in place.
                if (wm.IsWindowRegistered(wnd.windowType))
                {
                    Log.Error("[WindowRegistrator] Window already registered. Second registration occurs in scene: {0} object: {1}", gameObject.scene.name,gameObject.name);
                    continue;
                }

                _registeredTypes.Add(wnd.windowType);
                wm.RegisterWindow(wnd);
            }
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            var wMan = WinManager.instance;
            _registeredTypes.ForEach(w => wMan.UnregisterWindow(w));
        }
    }
}
