// Stand-in for Unity's Renderer (UnityEngine): keeps its material; nothing is drawn.
namespace UnityEngine {
    public class Renderer : Component {
        private Material _material;

        public Material sharedMaterial { get; set; }

        /// <summary>Like Unity, the first read makes the renderer its own copy of the shared material.</summary>
        public Material material {
            get {
                if (_material == null && sharedMaterial != null) {
                    _material = new Material(sharedMaterial);
                    sharedMaterial = _material;
                }
                return _material;
            }
            set {
                _material = value;
                sharedMaterial = value;
            }
        }
    }
}
