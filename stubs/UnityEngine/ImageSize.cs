// Stand-in helper for Unity's image decoding (UnityEngine): reads the pixel size from PNG and JPEG headers only.
namespace UnityEngine {
    internal static class ImageSize {
        internal static bool TryRead(byte[] d, out int width, out int height) {
            width = height = 0;
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47) {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return width > 0 && height > 0;
            }
            // JPEG: walk the segments to a start-of-frame marker.
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8) {
                int i = 2;
                while (i + 9 < d.Length) {
                    if (d[i] != 0xFF) { return false; }
                    int marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return width > 0 && height > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }
}
