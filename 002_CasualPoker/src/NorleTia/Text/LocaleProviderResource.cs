/*
 * Turns the serialized languageCodes into one text table per language and serves them by language
 * id. Initialize builds the tables, hands GetLocale to Locale as its source, then switches Locale
 * to the language in the given settings. GetLocaleSettings supplies those settings from
 * defaultLocale. GetLocale answers null until Initialize has run.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace NorleTia.Text
{
    /// <summary>
    /// Asset with the texts of every language. Loaded from Resources, e.g. LocaleSettings.asset.json:
    /// {"type": "NorleTia.Text.LocaleProviderResource", "fields": {"defaultLocale": "en",
    ///  "languageCodes": [{"code": "en", "texts": [{"key": "ET_OK", "text": "OK"}]}]}}
    /// Initialize makes the settings' language the current one of Locale.
    /// </summary>
    public class LocaleProviderResource : ScriptableObject
    {
        [Serializable]
        public class TextEntry
        {
            public string key;
            public string text;
        }

        [Serializable]
        public class LanguageCode
        {
            public string code;
            public TextEntry[] texts;
        }

        private class Settings : ILocaleSettings
        {
            public string currentLocale { get; set; }
        }

        private class ResourceLocale : ILocale
        {
            private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

            public ResourceLocale(LanguageCode data)
            {
                locale = data.code;
                if (data.texts != null)
                {
                    foreach (var entry in data.texts)
                    {
                        // Entries with a null key are skipped, since a Dictionary cannot hold a
                        // null key.
                        if (entry != null && entry.key != null)
                        {
                            // A repeated key keeps its last text. A missing text is stored as
                            // empty, so GetText returns the key itself only for keys absent from
                            // the table.
                            _texts[entry.key] = entry.text ?? string.Empty;
                        }
                    }
                }
            }

            public string locale { get; private set; }

            public string languageCode
            {
                get { return locale; }
            }

            public string GetText(string key)
            {
                string text;
                if (key != null && _texts.TryGetValue(key, out text))
                {
                    return text;
                }
                return key;
            }

            public bool GetRandomText(string pattern, out string text)
            {
                // Escaping makes every pattern character literal, then the escaped star becomes
                // ".*". For example, "ET_HINTS_*" gives "^ET_HINTS_.*$", which matches the whole
                // key "ET_HINTS_3" but not "X_ET_HINTS_3".
                var regex = new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$");
                var found = new List<string>();
                foreach (var pair in _texts)
                {
                    if (regex.IsMatch(pair.Key))
                    {
                        found.Add(pair.Value);
                    }
                }
                if (found.Count == 0)
                {
                    text = null;
                    return false;
                }
                // The integer Range excludes its upper bound, so with 3 matches the index is 0, 1
                // or 2.
                text = found[UnityEngine.Random.Range(0, found.Count)];
                return true;
            }
        }

        /// <summary>
        /// The language used when the player has not chosen one; the first language if empty.
        /// </summary>
        public string defaultLocale;

        public LanguageCode[] languageCodes = new LanguageCode[0];

        private Dictionary<string, ResourceLocale> _locales;

        public ILocaleSettings GetLocaleSettings()
        {
            string current = defaultLocale;
            // With no defaultLocale the first language's code is used. With no languages at all
            // the value stays as it was, null or empty.
            if (string.IsNullOrEmpty(current) && languageCodes != null && languageCodes.Length > 0)
            {
                current = languageCodes[0].code;
            }
            return new Settings { currentLocale = current };
        }

        public void Initialize(ILocaleSettings settings)
        {
            // The tables are rebuilt on each call, and a language code listed twice keeps its
            // later entry.
            _locales = new Dictionary<string, ResourceLocale>();
            if (languageCodes != null)
            {
                foreach (var data in languageCodes)
                {
                    if (data != null && data.code != null)
                    {
                        _locales[data.code] = new ResourceLocale(data);
                    }
                }
            }
            // The tables are filled before GetLocale is handed to Locale and before the switch, so
            // by the time those calls run GetLocale already answers for every listed language.
            Locale.SetLocaleSource(GetLocale);
            Locale.SwitchLocale(settings.currentLocale);
        }

        /// <summary>
        /// Null for a language this asset has no texts for.
        /// </summary>
        public ILocale GetLocale(string code)
        {
            ResourceLocale result;
            if (_locales != null && code != null && _locales.TryGetValue(code, out result))
            {
                return result;
            }
            return null;
        }
    }
}
