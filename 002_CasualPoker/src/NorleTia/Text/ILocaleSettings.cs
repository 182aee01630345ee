namespace NorleTia.Text
{
    public interface ILocaleSettings
    {
        /// <summary>
        /// The id of the language to use, e.g. "en".
        /// </summary>
        string currentLocale { get; set; }
    }
}
