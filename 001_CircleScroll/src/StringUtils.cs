/*
 * Formatting helpers for time spans with localized unit names, clock-style times, short K/M/B/T
 * numbers, zero padding and digit grouping. There are also small text fixes for line breaks,
 * slashes, case and enums. Both unit-name time formatters fill four slots (days, hours, minutes,
 * seconds), skip leading zero slots, keep at most maxValuesInTime slots and drop trailing zeros
 * unless asked to keep them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

public static class StringUtils {
    /// <summary>
    /// Besides digits, ExtractNumbersChars keeps these characters and then trims them from both
    /// ends.
    /// </summary>
    private static readonly char[] NUMBER_ADDITIONAL_CHARS = new char[] {' ', ',', '.'};
    /// <summary>
    /// Thrown only by TimeToString, for negative input.
    /// </summary>
    public class NegativeTimeException : System.Exception {
        public NegativeTimeException() {}
        public NegativeTimeException(string message) : base(message) {}
    }
    /// <summary>
    /// The names are indexed like the time slots: 0 days, 1 hours, 2 minutes, 3 seconds. A
    /// default-constructed value has inited false and names null.
    /// </summary>
    public struct LocTimeNames {
        public readonly string[] names;
        public readonly bool inited;
        public LocTimeNames(string days, string hours, string minutes, string seconds) {
            names = new [] {days, hours, minutes, seconds};
            inited = true;
        }
    }
    /// <summary>
    /// For 3725 seconds with the defaults, the slots are 0,1,2,5, start is 1 and end is 2, giving
    /// "1"+names[1]+" 2"+names[2].
    /// </summary>
    public static string TimeToFormatString(int seconds, 
                                            LocTimeNames locTimeNames, 
                                            bool showDays = true, 
                                            int maxValuesInTime = 2, 
                                            bool showZeroValues = false) {
        // parsing time
        var timeValues = new int[4];
        var ts = new TimeSpan(0, 0, seconds);
        if (showDays) {
            timeValues[0] = ts.Days;
            timeValues[1] = ts.Hours;
        } else {
            timeValues[0] = 0;
            // Without days, every hour goes into slot 1, so 90000 seconds gives 25 hours instead
            // of 1 day 1 hour.
            timeValues[1] = Mathf.FloorToInt((float)ts.TotalHours);
        }
        timeValues[2] = ts.Minutes;
        timeValues[3] = ts.Seconds;
        // format parts of time
        // determining start position
        var start = 0;
        // The loop stops at the seconds slot even when it is zero, so 0 seconds still prints one
        // part, "0" plus the seconds name.
        for (; start < timeValues.Length - 1; start++) {
            if (timeValues[start] != 0) {
                break;
            }
        }
        // The window starts at the first non-zero slot and spans up to maxValuesInTime slots,
        // clipped at the array end.
        var startCounting = Mathf.Min(timeValues.Length, start + maxValuesInTime);
        int end = startCounting - 1;
        // For 3605 seconds the window covers hours 1 and minutes 0. The zero minutes are dropped,
        // leaving only the hours part; with showZeroValues the output becomes "1"+hours name+"
        // 00"+minutes name.
        if (!showZeroValues) {
            // determining end of values
            for (; end > start; end--) {
                if (timeValues[end] != 0) {
                    break;
                }
            }
        }
        var sb = new StringBuilder();
        for (int i = start; i <= end; i++) {
            if (sb.Length > 0) {
                sb.Append(' ');
            }
            if (showZeroValues) {
                // zero values
                if (i == start) {
                    // The first part is unpadded and later parts are padded to two digits, as on a
                    // clock.
                    sb.Append(timeValues[i].ToString("0"));
                } else {
                    sb.Append(timeValues[i].ToString("00"));
                }
            } else {
                sb.Append(timeValues[i]);
            }
            sb.Append(locTimeNames.names[i]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Slots are chosen as in TimeToFormatString, but trailing zeros are always dropped. Each part
    /// comes from looking up names[i] as a localization key with the count passed as its "value"
    /// argument, so unit words can take plural forms.
    /// </summary>
    public static string TimeToFormatStringPlural(int seconds,
        LocTimeNames locTimeNames, 
        bool showDays = true,
        int maxValuesInTime = 2) {
        var timeValues = new int[4];
        var timeSpan = new TimeSpan(0, 0, seconds);
        if (showDays) {
            timeValues[0] = timeSpan.Days;
            timeValues[1] = timeSpan.Hours;
        } else {
            timeValues[0] = 0;
            timeValues[1] = Mathf.FloorToInt((float)timeSpan.TotalHours);
        }

        timeValues[2] = timeSpan.Minutes;
        timeValues[3] = timeSpan.Seconds;

        int startIndex = 0;
        for (; startIndex < timeValues.Length - 1; startIndex++) {
            if (timeValues[startIndex] != 0) {
                break;
            }
        }
            
        int endIndex;
        var endPositionIndex = Mathf.Min(timeValues.Length, startIndex + maxValuesInTime);    
        endIndex = endPositionIndex - 1;
        for (; endIndex > startIndex; endIndex--) {
            if (timeValues[endIndex] != 0) {
                break;
            }
        }

        var result = new StringBuilder();
        for (int i = startIndex; i <= endIndex; i++) {
            if (result.Length > 0) {
                result.Append(' ');
            }
            var formattedVariable = locTimeNames.names[i];
            result.Append(LocaleExtension.GetText(Locale.currentLocale, formattedVariable, (long)timeValues[i], "value"));
        }

        return result.ToString();
    }
    
    public static string TimeToString(int seconds, bool showZeroHours = true) {
        if (seconds < 0) {
            throw new NegativeTimeException("getTimeText() negative time!");
        }
        var result = new StringBuilder();
        var ts = TimeSpan.FromSeconds(seconds);
        // Hours come from TotalHours and are not capped at 23, so 90061 seconds gives "25:01:01".
        // With showZeroHours false, hours appear only when non-zero, so 125 seconds gives "02:05".
        int hLength = Mathf.FloorToInt((float)ts.TotalHours);
        if (showZeroHours || hLength > 0) {
            NormalizeNumber(result, hLength, 2);
            result.Append(':');
        }
        NormalizeNumber(result, ts.Minutes, 2);
        result.Append(':');
        NormalizeNumber(result, ts.Seconds, 2);
        return result.ToString();
    }

    public static string ToShortNumberString(double value, IFormatProvider formatProvider = null) {
        if (formatProvider == null) {
            formatProvider = System.Globalization.NumberFormatInfo.CurrentInfo;
        }
        if (value == 0) {
            return "0";
        }
        string suffix = string.Empty;
        var n = value;
        // Thresholds are checked in rising order, so each larger match overwrites the smaller one.
        // The format "0.##" keeps at most two decimals, so 1500 gives "1.5K" and 2345678 gives
        // "2.35M".
        if (value >= 1000) {
            suffix = "K";
            n = value / 1000f;
        }
        if (value >= 1000000) {
            suffix = "M";
            n = value / 1000000f;
        }
        if (value >= 1000000000) {
            suffix = "B";
            n = value / 1000000000f;
        }
        if (value >= 1000000000000d) {
            suffix = "T";
            n = value / 1000000000000d;
        }
        return string.Format(formatProvider, "{0:0.##}{1}", n, suffix);
    }
    public static string NormalizeNumber(int value, int minLength = 2) {
        var sb = new StringBuilder();
        NormalizeNumber(sb, value, minLength);
        return sb.ToString();
    }
    /// <summary>
    /// One '0' is added for each power of ten, from 10 up to 10^(minLength-1), that value is below.
    /// With minLength 3, 5 gives "005" and 42 gives "042"; longer numbers are never cut.
    /// </summary>
    public static void NormalizeNumber(StringBuilder sb, int value, int minLength = 2) {
        DebugUtils.Assert(minLength >= 2, "normalizeNumber() Unnecessary normalizing!");
        var dec = 10;
        for (var i = 1; i < minLength; i++) {
            if (value < dec) {
                sb.Append('0');
            }
            dec *= 10;
        }
        sb.Append(value);
    }

    /// <summary>
    /// True for null, empty or exactly "0"; "00" and " 0" do not count.
    /// </summary>
    public static bool IsEmptyOrZero(this string str) {
        return string.IsNullOrEmpty(str) || str == "0";
    }

    public static void SetNullToEmpty(ref string str) {
        if (str == null) {
            str = string.Empty;
        }
    }

    public static string FormatNumber(int value, int groupBy = 3, char separator = ' ') {
        var sb = new StringBuilder(value.ToString());
        // Separators are inserted from the right, so groups count from the last digit: 1234567
        // gives "1 234 567". Each insert shifts only later characters, so the smaller indexes
        // still to be used stay valid.
        for (var i = sb.Length - groupBy; i > 0; i -= groupBy) {
            sb.Insert(i, separator);
        }
        return sb.ToString();
    }
    public static string Join<T>(IList<T> values, string separator) {
        var sb = new StringBuilder();
        for (var i = 0; i < values.Count; i++) {
            if (i > 0) {
                sb.Append(separator);
            }
            sb.Append(values[i]);
        }
        return sb.ToString();
    }
    public static T ParseEnum<T>(string value) {
        // default(T) is passed to EnumUtils as the fallback value.
        return EnumUtils.GetValueByLowerCaseString<T>(value, default(T));
    }
    public static bool TryParseEnum<T>(string value, out T enumValue) {
        return EnumUtils.TryGetValueByLowerCaseString<T>(value, out enumValue);
    }

    public static string NormalizeLineBreaks(string str) {
        var sb = new StringBuilder(str);
        NormalizeLineBreaks(sb);
        return sb.ToString();
    }
    public static void NormalizeLineBreaks(StringBuilder sb) {
        // CRLF becomes LF first, so that the last step doesn't turn one CRLF into two breaks. Lone
        // CRs are handled in between, so "a\rb\nc\r\n" becomes "a\r\nb\r\nc\r\n".
        sb.Replace("\r\n", "\n");
        sb.Replace("\r", "\n");
        sb.Replace("\n", "\r\n");
    }

    public static string Reverse(this string str) {
        var charArray = str.ToCharArray();
        Array.Reverse(charArray);
        return new String(charArray);
    }

    // return number only
    // works with ("234,34","34 846!$!!$") also
    public static string ExtractNumbersChars(this string str) {
        var sb = new StringBuilder(str);
        // The loop walks backwards so that removing a character doesn't shift the ones still to be
        // checked. char.IsNumber accepts any Unicode numeric character, not only 0-9.
        for (var n = sb.Length - 1; n >= 0; n--) {
            if (ArrayHelper.Exists<char>(NUMBER_ADDITIONAL_CHARS, sb[n])) {
                continue;
            }
            if (char.IsNumber(sb[n])) {
                continue;
            }
            sb.Remove(n, 1);
        }
        // For example, "$1,200." is reduced to "1,200." by the loop and trimmed to "1,200".
        return sb.ToString().Trim(NUMBER_ADDITIONAL_CHARS);
    }

    public static string ConvertToStringIfNull(this string str) {
        if (str == null) {
            return "null";
        }
        return str;
    }
    /// <summary>
    /// Each pass over allStrings reads one character position, so the sequence is enumerated many
    /// times. A pass stops at the first string that is too short or differs, so
    /// ["flower","flow","flight"] gives "fl" and a single string comes back whole.
    /// </summary>
    public static string GetCommonStartPartOfAll(IEnumerable<string> allStrings) {
        var sb = new StringBuilder();
        var n = 0;
        if (!allStrings.Any()) {
            return sb.ToString();
        }
        while (true) {
            var ch = '\0';
            foreach (var s in allStrings) {
                if (s.Length <= n) {
                    return sb.ToString();
                }
                if (ch == '\0') {
                    ch = s[n];
                    continue;
                }
                if (ch != s[n]) {
                    return sb.ToString();
                }
            }
            sb.Append(ch);
            n++;
        }
    }

    public static string FirstLetterToUpper(this string str) {
        if (str == null) {
            return null;
        }
        if (str.Length > 1) {
            return char.ToUpper(str[0]) + str.Substring(1);
        }
        // Strings of length 0 or 1 are upper-cased as a whole.
        return str.ToUpper();
    }

    public static string AddSlashes(this string str) {
        var sb = new StringBuilder(str);
        // Backslashes are doubled before quotes are escaped, so the backslashes added for quotes
        // are not doubled again: a"b\ becomes a\"b\\.
        sb.Replace("\\", "\\\\");
        sb.Replace("\"", "\\\"");
        return sb.ToString();
    }

    public static string NormalizeSlashes(this string str, bool deleteEndSlash = false) {
        var sb = new StringBuilder(str);
        sb.Replace('\\', '/');
        // Swapping one character for another keeps the length, so this index from str is valid in
        // sb too. Only one final slash is removed: a\b\ gives a/b.
        var lastChar = str.Length - 1;
        if (deleteEndSlash && lastChar >= 0 &&
            (str.LastIndexOfAny(new [] {'/', '\\'}) == lastChar)) {
            sb.Remove(lastChar, 1);
        }
        return sb.ToString();
    }
        
    public static string ToDollarPrice(this int price) {
        return "$" + price;
    }

    public static string ToDollarPrice(this float price) {
        return "$" + price;
    }

    public static string ToVkPrice(this int price) {
        // Looks up the "vk_currency" localization entry with the price passed as its "value"
        // argument.
        return LocaleExtension.GetText(Locale.currentLocale, "vk_currency", (long)price, "value");
    }
        
    public static string TrimLastCharacter(this string str) {
        if(string.IsNullOrEmpty(str)) {
            return str;
        }
        char toTrim = str[str.Length - 1];
        // TrimEnd removes every trailing copy of the last character, not just one: "abcc" gives
        // "ab".
        return str.TrimEnd(toTrim);
    }
}
