using System.Text;

public static class JenkinsHash
{
    /// <summary>
    /// Jenkins one-at-a-time hash
    /// </summary>
    /// <param name="data">Data to be hashed.</param>
    /// <param name="length">Length of data or -1 to use full data size.</param>
    /// <returns>32bit uint Jenkins hash of provided data</returns>
    public static uint Generate(byte[] data, int length = -1)
    {
        // Arithmetic is unchecked uint, so overflow wraps, as the hash needs.
        uint hash = 0;

        // An explicit length larger than data.Length throws.
        if (length < 0)
        {
            length = data.Length;
        }

        for (var index = 0; index < length; index++)
        {
            hash += data[index];
            hash += hash << 10;
            hash ^= hash >> 6;
        }
        hash += hash << 3;
        hash ^= hash >> 11;
        hash += hash << 15;

        return hash;
    }
    /// <summary>
    /// Hashes UTF-16 code units rather than bytes, so it differs from the byte[] overload for the
    /// same text.
    /// </summary>
    public static uint Generate(string str)
    {
        uint hash = 0;
        for (var index = 0; index < str.Length; index++) {
            hash += str[index];
            hash += hash << 10;
            hash ^= hash >> 6;
        }
        hash += hash << 3;
        hash ^= hash >> 11;
        hash += hash << 15;
        return hash;
    }

    public static uint Generate(StringBuilder sb)
    {
        uint hash = 0;
        for (var index = 0; index < sb.Length; index++)
        {
            hash += sb[index];
            hash += hash << 10;
            hash ^= hash >> 6;
        }
        hash += hash << 3;
        hash ^= hash >> 11;
        hash += hash << 15;
        return hash;
    }
}
