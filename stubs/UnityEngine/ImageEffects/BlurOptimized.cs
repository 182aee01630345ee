// Stand-in for Unity Standard Assets' BlurOptimized (UnityStandardAssets.ImageEffects): keeps its settings; nothing is blurred.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public class BlurOptimized : MonoBehaviour {
        public int downsample = 1;
        public float blurSize = 3f;
        public int blurIterations = 2;
        public Shader blurShader;
    }
}
