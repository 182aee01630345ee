/*
 * Hash helpers: one XOR-combines the hash codes of several values, the other returns the MD5
 * digest of a UTF-8 string as hex text.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
public static class HashUtils {
    public static int XORHash(params object[] values) {
        var res = 0;
        foreach (var obj in values) {
            // XOR ignores order, and equal values cancel out, so (a, b, a) hashes the same as (b).
            res ^= obj.GetHashCode();
        }
        return res;
    }
    public static int XORHash<T>(IEnumerable<T> values) {
        var res = 0;
        foreach (var obj in values) {
            res ^= obj.GetHashCode();
        }
        return res;
    }
    public static string MD5Hash(string inputStr) {
        var sb = new StringBuilder();

        var md5 = new MD5CryptoServiceProvider();
        var result = md5.ComputeHash(Encoding.UTF8.GetBytes(inputStr));

        // Each of the 16 digest bytes becomes two lowercase hex digits, giving a 32-character
        // string.
        for (int i = 0; i < result.Length; i++) {
            sb.Append(result[i].ToString("x2"));
        }

        return sb.ToString();
    }
}
