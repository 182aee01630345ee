// Stand-in for Unity's ColorUtility (UnityEngine): colours to and from HTML strings.
using System.Globalization;

namespace UnityEngine {
    public static class ColorUtility {
        private static readonly string[] s_names = { "red", "cyan", "blue", "darkblue", "lightblue", "purple", "yellow", "lime", "fuchsia", "white", "silver", "grey", "black", "orange", "brown", "maroon", "green", "olive", "navy", "teal", "aqua", "magenta" };
        private static readonly string[] s_values = { "FF0000", "00FFFF", "0000FF", "0000A0", "ADD8E6", "800080", "FFFF00", "00FF00", "FF00FF", "FFFFFF", "C0C0C0", "808080", "000000", "FFA500", "A52A2A", "800000", "008000", "808000", "000080", "008080", "00FFFF", "FF00FF" };

        /// <summary>Reads #RGB, #RRGGBB, #RGBA, #RRGGBBAA or a colour name.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color) {
            color = new Color(1f, 1f, 1f, 1f);
            if (string.IsNullOrEmpty(htmlString)) { return false; }
            var hex = htmlString;
            if (hex[0] != '#') {
                var i = System.Array.IndexOf(s_names, hex.ToLowerInvariant());
                if (i < 0) { return false; }
                hex = s_values[i];
            } else {
                hex = hex.Substring(1);
            }
            if (hex.Length == 3 || hex.Length == 4) {
                var expanded = new System.Text.StringBuilder();
                foreach (var ch in hex) { expanded.Append(ch).Append(ch); }
                hex = expanded.ToString();
            }
            if (hex.Length != 6 && hex.Length != 8) { return false; }
            uint value;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) { return false; }
            if (hex.Length == 6) { value = (value << 8) | 0xFF; }
            color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }

        public static string ToHtmlStringRGB(Color color) {
            Color32 c = color;
            return string.Format("{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b);
        }

        public static string ToHtmlStringRGBA(Color color) {
            Color32 c = color;
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
        }
    }
}
