namespace NorleTia.Text
{
    /// <summary>
    /// The texts of one language.
    /// </summary>
    public interface ILocale
    {
        /// <summary>
        /// The language id, e.g. "en".
        /// </summary>
        string locale { get; }

        /// <summary>
        /// Same id as locale; the user's language setting uses it.
        /// </summary>
        string languageCode { get; }

        /// <summary>
        /// The text for key, or the key itself when this language has no such text.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// A random text among those whose keys match pattern, where '*' stands for any run of
        /// characters (e.g. "ET_HINTS_*"); false when none match.
        /// </summary>
        bool GetRandomText(string pattern, out string text);
    }
}
