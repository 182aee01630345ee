using System;
using NorleTia.Text;

/// <summary>
/// The current language and its texts. A LocaleProviderResource, when initialized, supplies the
/// languages and picks the first current one.
/// </summary>
public static class Locale {
    private static Func<string, ILocale> s_source;

    /// <summary>
    /// Null until a language has been chosen.
    /// </summary>
    public static ILocale currentLocale { get; private set; }

    /// <summary>
    /// Fires after the current language has changed.
    /// </summary>
    public static event Action OnLocaleSwitch;

    /// <summary>
    /// Where SwitchLocale finds a language by its id.
    /// </summary>
    public static void SetLocaleSource(Func<string, ILocale> source) {
        s_source = source;
    }

    /// <summary>
    /// Makes the language with that id current; an unknown id is logged and changes nothing.
    /// </summary>
    public static void SwitchLocale(string localeId) {
        ILocale locale = s_source != null ? s_source(localeId) : null;
        if (locale == null) {
            UnityEngine.Debug.LogWarning("[Locale] unknown locale: " + localeId);
            return;
        }
        currentLocale = locale;
        OnLocaleSwitch.Fire();
    }

    /// <summary>
    /// The current language's text for key; the key itself if there is no language or no such text.
    /// </summary>
    public static string GetText(string key) {
        return currentLocale != null ? currentLocale.GetText(key) : key;
    }
}
