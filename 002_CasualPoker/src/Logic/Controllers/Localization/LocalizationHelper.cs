/*
 * Static helpers that turn game values into display strings, mostly by looking up localized text
 * by key and substituting numbers into it. Several keys are built by appending an enum value's
 * name to a prefix, so each enum value needs a matching entry. Time formatting uses unit
 * abbreviations cached in _locTimeNames, which are built on first use and rebuilt on every locale
 * switch.
 */
using System;
using NorleTia.Text;
using NorleTia.Utils;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Clans;
using UnityEngine;

namespace CasualPoker.Logic.Controllers.Localization {
    public static class LocalizationHelper {
        //Locale dependand translations
        private static StringUtils.LocTimeNames _locTimeNames;
        /// <summary>
        /// Makes CheckInit subscribe to Locale.OnLocaleSwitch only once.
        /// </summary>
        private static bool _inited;

        public static string GetLanguageName(string language) {
            // Any code other than en or ru, including null, gives the Ukrainian name.
            switch (language) {
                case "en":
                    return "English";

                case "ru":
                    return "Русский";

                default:
                    return "Українська";
            }
        }

        public static string GetColorText(Color color, string text) {
            // The hex has no leading #; for example, opaque red gives [c][FF0000FF]text[-][/c].
            string hexColor = ColorUtility.ToHtmlStringRGBA(color);
            return $"[c][{hexColor}]{text}[-][/c]";
        }

        public static string ExpValue(long exp) {
            string expTxt = Locale.GetText("ET_EXPERIENCE");
            // N0 groups thousands according to the current culture; for example, 12345 becomes
            // 12,345 under an English culture.
            return $"{expTxt}: {exp:N0}";
        }

        public static string GetPlace(int place) {
            string placeTxt = Locale.GetText("ET_PLACE");
            return $"{place} {placeTxt}";
        }

        public static string GetCombinationName(ECombination c) {
            // The key suffix is the enum's description from EnumUtils, not its name.
            string key = "ET_COMBINATION_" + EnumUtils.GetDescription(c);
            return Locale.GetText(key);
        }
        
        private const int MAX_SHOWING_ARENA_ID = 99;
        public static string GetArenaIdText(string localeKey, int arena) {
            string res = Locale.GetText(localeKey);
            // There is no range check here, unlike in GetArenaNumText.
            return res.Replace("%Num%", arena.ToString());
        }
        
        public static string GetArenaNumText(int arena) {
            // Example: arena 5 gives the ET_ARENA_NUM text with %Num% replaced by 5; arena 100 or
            // above gives the casual-arena text.
            if (arena <= MAX_SHOWING_ARENA_ID) {
                string res = Locale.GetText("ET_ARENA_NUM");
                string num = string.Empty;
                num = arena.ToString();
                return res.Replace("%Num%", num);
            } else {
                return Locale.GetText("ET_ARENA_CASUAL");
            }            
        }
        
        public static string GetBankCategoryName(EBankCategory category) {
            // The key uses the enum value's name, so each category needs its own entry.
            string key = "ET_BANK_CATEGORY_TITLE_" + category;
            return Locale.GetText(key);
        }

        public static string GetChipLocName(ERarity rarity) {
            switch (rarity) {
                case ERarity.Normal:
                    return Locale.GetText("ET_CHIP_NORMAL");
                case ERarity.Uncommon:
                    return Locale.GetText("ET_CHIP_UNCOMMON");
                case ERarity.Rare:
                    return Locale.GetText("ET_CHIP_RARE");
                case ERarity.Epic:
                    return Locale.GetText("ET_CHIP_EPIC");
                case ERarity.Legendary:
                    return Locale.GetText("ET_CHIP_LEGENDARY");
            }
            // Rarities not listed above return an empty string.
            return string.Empty;
        }

        public static string GetDiapasone(int from, int to) {
            // Example: 1000 and 5000 give 1,000-5,000 with English grouping.
            return $"{from:N0}-{to:N0}";
        }

        public static string GetChipsCount(int count) {
            return $"x {count:N0}";
        }

        /// <summary>
        /// Use StringUtils.TimeToFormatString for correct time format field
        /// </summary>
        public static string GetAgoTime(int seconds, bool showDays = true, int maxValuesInTime = 2) {
            // The formatted duration is substituted at %TIME% in the localized template.
            string timeStr = GetFormatTime(seconds, showDays, maxValuesInTime);
            string template = Locale.GetText("ET_TIME_AGO");
            return template.Replace("%TIME%", timeStr);
        }

        public static string GetFormatTime(int seconds, bool showDays = true, int maxValuesInTime = 2) {
            // Makes sure the unit names exist before formatting.
            CheckInit();
            return StringUtils.TimeToFormatString(seconds, _locTimeNames, showDays, maxValuesInTime, true);
        }

        public static string GetScoreStr(int first, int second) {
            return $"{first:N0} : {second:N0}";
        }

        public static string GetProgressString(int firstValue, int secondValue) {
            return $"{firstValue:N0} / {secondValue:N0}";
        }

        public static string GetAbilityDisableReason(Model.Battle.Ability.EDisableReason disableReason) {
            string key = "ET_DISABLE_REASON_" + disableReason;
            return Locale.GetText(key);
        }

        public static string GetRole(ClanRole r) {
            string key = "ET_CLAN_ROLE_" + r;
            return Locale.GetText(key);
        }

        public static string GetClanType(ClanOptions.EType type) {
            string key = "ET_CLAN_PROFILE_TYPE_" + type;
            return Locale.GetText(key);
        }

        public static string GetLevelText(int level) {
            return $"{Locale.GetText("ET_LEVEL")} {level}";
        }

        // ********** PRIVATE METHODS **********
        private static void CheckInit() {
            if (_inited) {
                return;
            }
            
            // Set before subscribing, so the body runs only once even though OnLocaleSwitch is
            // called right after.
            _inited = true;
            Locale.OnLocaleSwitch += OnLocaleSwitch;
            // Builds the unit names now instead of waiting for the first locale switch.
            OnLocaleSwitch();
        }

        private static void OnLocaleSwitch() {
            // With no current locale, fixed English abbreviations are used.
            if (Locale.currentLocale == null) {
                _locTimeNames = new StringUtils.LocTimeNames("d", "h","min", "sec"); //Use as default	
            } else {
                _locTimeNames = new StringUtils.LocTimeNames(Locale.GetText("ET_DAYS_SHORT"), Locale.GetText("ET_HOURS_SHORT"), Locale.GetText("ET_MINUTES_SHORT"), Locale.GetText("ET_SECONDS_SHORT"));
            }
        }
    }
}
