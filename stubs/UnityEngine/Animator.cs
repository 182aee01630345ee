// Stand-in for Unity's Animator (UnityEngine): keeps its parameters, speed and layer weights; no animation plays.
using System.Collections.Generic;

namespace UnityEngine {
    public class Animator : Behaviour {
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly HashSet<int> _triggers = new HashSet<int>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
        private bool _initialized;

        public float speed { get; set; } = 1f;

        /// <summary>True once the animator was in an active hierarchy or rebound.</summary>
        public bool isInitialized { get { return _initialized; } }

        /// <summary>No controller layers are loaded here: only the base layer.</summary>
        public int layerCount { get { return 1; } }

        internal override void OnActivated() { _initialized = true; }

        /// <summary>A stable hash of the name (the same name always gives the same id).</summary>
        public static int StringToHash(string name) {
            unchecked {
                uint h = 2166136261;
                foreach (var ch in name ?? string.Empty) { h = (h ^ ch) * 16777619; }
                return (int)h;
            }
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { _triggers.Add(id); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { _triggers.Remove(id); }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { _bools[id] = value; }

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { _ints[id] = value; }

        public void SetLayerWeight(int layerIndex, float weight) { _layerWeights[layerIndex] = weight; }

        /// <summary>No state is played here: always the initial state.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(0); }

        /// <summary>No state machine runs here: nothing to evaluate.</summary>
        public void Update(float deltaTime) { }

        /// <summary>Back to the initial state: parameters cleared, no state played.</summary>
        public void Rebind() {
            _bools.Clear();
            _ints.Clear();
            _triggers.Clear();
            _initialized = true;
        }
    }

    public struct AnimatorStateInfo {
        private readonly int _hash;

        internal AnimatorStateInfo(int hash) { _hash = hash; }

        public bool IsName(string name) { return _hash != 0 && Animator.StringToHash(name) == _hash; }
    }
}
