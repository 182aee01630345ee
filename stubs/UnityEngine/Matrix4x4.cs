// Stand-in for Unity's Matrix4x4 (UnityEngine): an affine transform matrix (column vectors), as a Transform gives it.
using System;

namespace UnityEngine {
    [Serializable]
    public struct Matrix4x4 {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3) {
            m00 = column0.x; m10 = column0.y; m20 = column0.z; m30 = column0.w;
            m01 = column1.x; m11 = column1.y; m21 = column1.z; m31 = column1.w;
            m02 = column2.x; m12 = column2.y; m22 = column2.z; m32 = column2.w;
            m03 = column3.x; m13 = column3.y; m23 = column3.z; m33 = column3.w;
        }

        /// <summary>The matrix of an affine map given by where it sends the three axes and the origin.</summary>
        internal static Matrix4x4 Affine(Vector3 x, Vector3 y, Vector3 z, Vector3 origin) {
            return new Matrix4x4(new Vector4(x.x, x.y, x.z, 0f), new Vector4(y.x, y.y, y.z, 0f), new Vector4(z.x, z.y, z.z, 0f),
                new Vector4(origin.x, origin.y, origin.z, 1f));
        }

        public Vector3 MultiplyPoint3x4(Vector3 p) {
            return new Vector3(
                m00 * p.x + m01 * p.y + m02 * p.z + m03,
                m10 * p.x + m11 * p.y + m12 * p.z + m13,
                m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }
    }
}
