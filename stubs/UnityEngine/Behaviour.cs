// Stand-in for Unity's Behaviour (UnityEngine): a component that can be enabled and disabled.
namespace UnityEngine {
    public class Behaviour : Component {
        private bool _enabled = true;

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) { return; }
                _enabled = value;
                if (!_destroyed && gameObject != null && gameObject.activeInHierarchy) { EnabledChanged(value); }
            }
        }

        /// <summary>Sets the flag with no messages (Instantiate, before the clone wakes).</summary>
        internal void SetEnabledRaw(bool value) { _enabled = value; }

        /// <summary>Runs OnEnable/OnDisable when the switch happens in an active hierarchy.</summary>
        internal virtual void EnabledChanged(bool value) { }

        public bool isActiveAndEnabled {
            get { return !_destroyed && _enabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
