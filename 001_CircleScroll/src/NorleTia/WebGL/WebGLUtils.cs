/*
 * Turns a query string such as 'a=1&b=2' into a key-value dictionary; null or empty input gives an
 * empty dictionary.
 */
using System.Collections.Generic;

namespace NorleTia.WebGL {
    public class WebGLUtils {
        public static Dictionary<string, string> ParseUrlParams(string urlParams) {
            var paramsDict = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(urlParams))
                return paramsDict;

            string[] pairArr = urlParams.Split('&');
            foreach (string pair in pairArr) {
                string[] keyValPair = pair.Split('=');
                // Pieces without exactly one '=' are dropped, and a repeated key keeps its last
                // value.
                if (keyValPair.Length == 2) {
                    paramsDict[keyValPair[0]] = keyValPair[1];
                }
            }

            return paramsDict;
        }
    }
}
