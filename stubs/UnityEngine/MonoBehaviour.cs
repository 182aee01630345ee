// Stand-in for Unity's MonoBehaviour (UnityEngine): script messages found by reflection, and coroutines run by EngineHost.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        internal bool _awoken;
        internal bool _enableCalled;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        internal override void OnActivated() {
            if (!_awoken) {
                _awoken = true;
                Lifecycle.Call(this, "Awake");
            }
            if (enabled && !_enableCalled && !_destroyed && gameObject.activeInHierarchy) {
                _enableCalled = true;
                Lifecycle.Call(this, "OnEnable");
            }
        }

        internal override void OnDeactivated() {
            StopAllCoroutines();
            if (_enableCalled) {
                _enableCalled = false;
                Lifecycle.Call(this, "OnDisable");
            }
        }

        internal override void EnabledChanged(bool value) {
            if (value) {
                OnActivated();
            } else if (_enableCalled) {
                _enableCalled = false;
                Lifecycle.Call(this, "OnDisable");
            }
        }

        internal override void OnDestroyed() {
            StopAllCoroutines();
            if (_awoken) { Lifecycle.Call(this, "OnDestroy"); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) {
            // In this stub a null routine quietly returns null, while Unity throws a
            // NullReferenceException ("routine is null").
            if (routine == null) { return null; }
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            _coroutines.Add(co);
            EngineHost.AddCoroutine(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine) {
            if (routine != null && routine.owner == this) { routine.Stop(); }
        }

        public void StopAllCoroutines() {
            foreach (var co in _coroutines.ToArray()) { co.Stop(); }
        }
    }
}
