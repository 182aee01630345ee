using System.Collections.Generic;
using NorleTia.Text;

public static class LocaleExtension {
    /// <summary>
    /// The text for key used as a StringTemplate, with value put in for the placeholder called
    /// name (plural forms choose by it). Without a locale the key itself is the template.
    /// </summary>
    public static string GetText(ILocale locale, string key, long value, string name) {
        string text = locale != null ? locale.GetText(key) : key;
        if (string.IsNullOrEmpty(text)) {
            return text;
        }
        return new StringTemplate(text).ToString(new Dictionary<string, object> { { name, value } });
    }
}
