// Stand-in for Unity's asset types (UnityEngine): TextAsset, Texture, Texture2D, Shader, Material, AudioClip; nothing is drawn or played.
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        private readonly byte[] _bytes;

        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        public string text {
            get {
                var hasBom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF;
                return hasBom ? Encoding.UTF8.GetString(_bytes, 3, _bytes.Length - 3) : Encoding.UTF8.GetString(_bytes);
            }
        }

        public override string ToString() { return text; }
    }

    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps its size and the encoded image bytes; no pixels are decoded, the size is read from PNG/JPEG headers.</summary>
    public class Texture2D : Texture {
        private byte[] _encoded;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        public bool LoadImage(byte[] data, bool markNonReadable) {
            int w, h;
            if (data == null || !ImageSize.TryRead(data, out w, out h)) {
                // Unity shows a red-question-mark 8x8 texture for data it can't read.
                width = 8;
                height = 8;
                return false;
            }
            _encoded = data;
            width = w;
            height = h;
            return true;
        }
    }

    public sealed class Shader : Object {
    }

    public class Material : Object {
        public Material(Material source) {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
    }

    public sealed class AudioClip : Object { }
}
