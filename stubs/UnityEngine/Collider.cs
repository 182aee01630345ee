// Stand-in for Unity's Collider and BoxCollider (UnityEngine): keep their values; no physics runs.
namespace UnityEngine {
    public class Collider : Component {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds {
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
        }
    }
}
