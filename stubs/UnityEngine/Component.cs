// Stand-in for Unity's Component (UnityEngine): a part of a GameObject; lookups go to its object.
namespace UnityEngine {
    public class Component : Object {
        private GameObject _gameObject;

        internal void Attach(GameObject go) { _gameObject = go; }

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject == null ? null : _gameObject.transform; } }

        public override string name {
            get { return _gameObject == null ? base.name : _gameObject.name; }
            set { if (_gameObject == null) { base.name = value; } else { _gameObject.name = value; } }
        }

        /// <summary>Called when the component becomes part of an active hierarchy.</summary>
        internal virtual void OnActivated() { }

        /// <summary>Called when the component leaves an active hierarchy.</summary>
        internal virtual void OnDeactivated() { }

        /// <summary>Runs OnDestroy where the component has one.</summary>
        internal virtual void OnDestroyed() { }

        internal override void DestroyNow() {
            if (_destroyed) { return; }
            if (this is Transform) {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            if (_gameObject.activeInHierarchy) { OnDeactivated(); }
            OnDestroyed();
            _gameObject.RemoveComponent(this);
            _destroyed = true;
            var mb = this as MonoBehaviour;
            if (mb != null) { EngineHost.Unregister(mb); }
        }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
    }
}
