// Stand-in for Unity's Camera (UnityEngine): screen and world points are the same (identity); nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour {
        private static readonly List<Camera> s_cameras = new List<Camera>();

        public Camera() { s_cameras.Add(this); }

        public int cullingMask { get; set; } = -1;

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }
}
