/*
 * Pins the behaviour of the text helpers, enum description lookup, SimpleJSON extensions, hash
 * functions, FileHelper copying and the global Locale through xUnit assertions on fixed inputs.
 * Each test builds its data inline, and P turns alternating key/value arguments into the
 * dictionary that StringTemplate reads. The locale test initializes the static Locale from a
 * LocaleProviderResource, and StringUtils.TimeToFormatStringPlural reads from that state, so those
 * calls must come after Initialize. The FileHelper test works inside a fresh temp directory that
 * it deletes in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using NorleTia.Text;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>001 text parts (StringTemplate, StringUtils, JSONUtils, hashes, FileHelper), EnumUtils, Locale.</summary>
    public class LibTextTests
    {
        /// <summary>
        /// Reads arguments as key, value, key, value. An odd count fails on the last key because
        /// kv[i + 1] is read, and a repeated key keeps its later value.
        /// </summary>
        static Dictionary<string, object> P(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>
        /// Ru has three forms and En has two. The cases below show how a count picks a form: Ru 1
        /// and 21 take the first form, 23 takes the second, and 5, 11 and 112 take the third. En -1
        /// takes the singular, just as 1 does.
        /// </summary>
        const string Ru = "{n} {@n:яблоко, яблока, яблок}", En = "{n} {@n:apple,apples}";

        [Theory]
        [InlineData(Ru, 1, "1 яблоко")]
        [InlineData(Ru, 21, "21 яблоко")]
        [InlineData(Ru, 23, "23 яблока")]
        [InlineData(Ru, 11, "11 яблок")]
        [InlineData(Ru, 112, "112 яблок")]
        [InlineData(Ru, 5, "5 яблок")]
        [InlineData(En, 1, "1 apple")]
        [InlineData(En, -1, "-1 apple")]
        [InlineData(En, 2, "2 apples")]
        public void Template_PluralFormsByCount(string template, long n, string expected)
        {
            Assert.Equal(expected, new StringTemplate(template).ToString(P("n", n)));
        }

        [Fact]
        public void Template_Substitutes_FormatsKeepsMissingAndRemovesEmptyMarker()
        {
            // {b} has no value and stays in the output as written. {~c} produces nothing even
            // though c is 5. The text after a colon is a format applied with the given culture, so
            // the date gives 13:05 and 1.5 gives 1.50.
            var t = new StringTemplate("{a}|{t:HH:mm}|{b}|{~c}|{d:0.00}|{a}");
            var text = t.ToString(P("a", "xy", "t", new DateTime(2020, 1, 1, 13, 5, 0), "c", 5, "d", 1.5), CultureInfo.InvariantCulture);
            Assert.Equal("xy|13:05|{b}||1.50|xy", text);
            // IsValid is false when any placeholder has no key. Keys that no placeholder uses,
            // such as extra, do not make it invalid.
            Assert.False(t.IsValid(P("a", 1)));
            Assert.True(t.IsValid(P("a", 1, "t", 1, "b", 1, "c", 1, "d", 1, "extra", 1)));
            // A null value puts the inner text in place of the placeholder.
            Assert.Equal("name!", new StringTemplate("{name}!").ToString(P("name", null)));
            // The public properties of an anonymous object act as values in the same way
            // dictionary keys do.
            Assert.Equal("3 of 4", new StringTemplate("{x} of {y}").ToString(new { x = 3, y = 4 }));
            // An unclosed brace is rejected when the template is constructed, not when it is
            // rendered.
            Assert.Throws<ArgumentException>(() => new StringTemplate("hello {name"));
        }

        /// <summary>
        /// One-letter unit labels keep the expected strings short: each unit prints as number plus
        /// label.
        /// </summary>
        static readonly StringUtils.LocTimeNames Names = new StringUtils.LocTimeNames("d", "h", "m", "s");

        /// <summary>
        /// 90061 s is 86400 + 3600 + 60 + 1, which is 1 d 1 h 1 m 1 s. With days shown and at most
        /// 2 units this gives 1d 1h. Without days the same value gives 25h 1m. For 3900 with 3
        /// units and zeros, minutes and seconds are padded to 05 and 00. For 3600 without zeros,
        /// the empty units are dropped. Zero gives 0s.
        /// </summary>
        [Theory]
        [InlineData(90061, true, 2, false, "1d 1h")]
        [InlineData(90061, false, 2, false, "25h 1m")]
        [InlineData(3600, true, 2, false, "1h")]
        [InlineData(0, true, 2, false, "0s")]
        [InlineData(3900, true, 3, true, "1h 05m 00s")]
        public void TimeToFormatString_PicksUnits(int seconds, bool showDays, int max, bool zeros, string expected)
        {
            Assert.Equal(expected, StringUtils.TimeToFormatString(seconds, Names, showDays, max, zeros));
        }

        /// <summary>
        /// 1500 gives 1.5K and 1234567 gives 1.23M, keeping at most two decimals. 1e15 stays in T
        /// as 1000T, so T is the largest suffix.
        /// </summary>
        [Theory]
        [InlineData(0d, "0")]
        [InlineData(1500d, "1.5K")]
        [InlineData(1234567d, "1.23M")]
        [InlineData(1e15, "1000T")]
        public void ToShortNumberString_Suffixes(double value, string expected)
        {
            Assert.Equal(expected, StringUtils.ToShortNumberString(value, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void StringUtils_TimeNumberAndTextHelpers()
        {
            // Hours are not rolled into days, so 90061 s prints as 25:01:01. Passing false drops
            // the hours field, so 61 s prints as 01:01.
            Assert.Equal("25:01:01", StringUtils.TimeToString(90061));
            Assert.Equal("01:01", StringUtils.TimeToString(61, false));
            Assert.Throws<StringUtils.NegativeTimeException>(() => StringUtils.TimeToString(-1));
            // Digits are grouped in threes with spaces, and a negative number gets a minus sign
            // followed by a space.
            Assert.Equal("1 234 567", StringUtils.FormatNumber(1234567));
            Assert.Equal("- 123 456", StringUtils.FormatNumber(-123456));
            // Each of \r\n, a lone \r and a lone \n becomes \r\n.
            Assert.Equal("a\r\nb\r\nc\r\nd", StringUtils.NormalizeLineBreaks("a\r\nb\rc\nd"));
            // Only digits and spaces survive, and their order is kept.
            Assert.Equal("34 846", "x34 846!$!!$".ExtractNumbersChars());
            Assert.Equal("fl", StringUtils.GetCommonStartPartOfAll(new[] { "flower", "flow", "flight" }));
            // One empty member makes the common prefix empty.
            Assert.Equal("", StringUtils.GetCommonStartPartOfAll(new[] { "flower", "" }));
        }

        [Fact]
        public void StringUtils_CommonStartPartOfNoStringsIsEmpty()
        {
            string common = null;
            // The call runs on a task with a 2 second wait, so a call on an empty array that never
            // returns fails this test instead of stalling the run.
            Assert.True(Task.Run(() => common = StringUtils.GetCommonStartPartOfAll(new string[0])).Wait(2000), "it returns");
            Assert.Equal("", common);
        }

        /// <summary>
        /// Builds a language that has only the t_h and t_m entries. Each text is a plural template
        /// over {value}, so the count chooses the hour and minute word.
        /// </summary>
        static LocaleProviderResource.LanguageCode Lang(string code, string hours, string minutes)
        {
            return new LocaleProviderResource.LanguageCode { code = code, texts = new[] {
                new LocaleProviderResource.TextEntry { key = "t_h", text = "{value} {@value:" + hours + "}" },
                new LocaleProviderResource.TextEntry { key = "t_m", text = "{value} {@value:" + minutes + "}" } } };
        }

        [Fact]
        public void Locale_SwitchAndPluralTimeText()
        {
            var res = ScriptableObject.CreateInstance<LocaleProviderResource>();
            // The default locale is what Initialize selects, as the next assertion checks.
            res.defaultLocale = "ru";
            res.languageCodes = new[] { Lang("en", "hour,hours", "minute,minutes"), Lang("ru", "час,часа,часов", "минута,минуты,минут") };
            res.Initialize(res.GetLocaleSettings());
            Assert.Equal("ru", Locale.currentLocale.locale);
            // t_d and t_s have no entries, and the expected strings contain only hours and
            // minutes.
            var names = new StringUtils.LocTimeNames("t_d", "t_h", "t_m", "t_s");
            // 2·3600 + 21·60 = 8460 s. The ru templates give 2 with the second hour form and 21
            // with the first minute form.
            Assert.Equal("2 часа 21 минута", StringUtils.TimeToFormatStringPlural(2 * 3600 + 21 * 60, names));
            // An unknown key comes back unchanged as the text.
            Assert.Equal("missing_key", Locale.GetText("missing_key"));
            // An unknown locale code leaves the current locale as it was.
            Locale.SwitchLocale("xx");
            Assert.Equal("ru", Locale.currentLocale.locale);
            Locale.SwitchLocale("en");
            // 3605 s is shown as 1 hour only. The leftover 5 seconds fall under t_s, which has no
            // text.
            Assert.Equal("1 hour", StringUtils.TimeToFormatStringPlural(3600 + 5, names));
        }

        /// <summary>
        /// Only First carries a Description, so the other values are found by name alone.
        /// </summary>
        public enum ETestKind
        {
            None,
            [Description("first_kind")] First,
            Second
        }

        [Fact]
        public void EnumUtils_WireNamesIgnoreCase()
        {
            Assert.Equal("first_kind", ETestKind.First.GetDescription());
            // The description lookup ignores case, and an unmatched text yields the default value
            // None. ParseEnum matches the value name regardless of case.
            Assert.Equal(ETestKind.First, "FIRST_KIND".GetValueFromDescription<ETestKind>());
            Assert.Equal(ETestKind.None, "unknown".GetValueFromDescription<ETestKind>());
            Assert.Equal(ETestKind.Second, StringUtils.ParseEnum<ETestKind>("second"));
        }

        [Fact]
        public void JsonUtils_KeysValuesAndArrays()
        {
            var json = JSONNode.Parse("{\"a\":\"1\",\"arr\":[1,\"2\",\"x\"],\"o\":{\"k\":\"v\"}}");
            Assert.True(json.HasKey("a") && !json.HasKey("b"));
            Assert.Equal("1", json.GetValue("a"));
            Assert.Equal("def", json.GetValue("b", "def"));
            // Numeric strings convert, so "2" becomes 2, and a non-numeric element becomes 0.
            Assert.Equal(new[] { 1, 2, 0 }, json["arr"].ToIntArray());

            var other = (JSONClass)JSONNode.Parse("{\"a\":\"2\",\"n\":\"3\"}");
            // The merge overwrites a, which becomes 2, and adds the new key n.
            json.AsObject.MergeObjectIn(other);
            Assert.Equal("2|3", json["a"].Value + "|" + json["n"].Value);

            // With true, each element is quoted and elements are separated by a comma and a space.
            Assert.Equal("[\"1\", \"2\"]", JsonUtils.MakeJsonArray(new[] { "1", "2" }, true));
        }

        [Fact]
        public void Hashes_KnownValues()
        {
            // The expected values are fixed, and the string and ASCII byte overloads must agree on
            // the same text.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtils.MD5Hash("abc"));
            Assert.Equal(0xca2e9442u, JenkinsHash.Generate("a"));
            const string fox = "The quick brown fox jumps over the lazy dog";
            Assert.Equal(0x519e91f5u, JenkinsHash.Generate(fox));
            Assert.Equal(0x519e91f5u, JenkinsHash.Generate(Encoding.ASCII.GetBytes(fox)));
            // The two-argument byte overload over "abc" with 1 must equal the hash of the string
            // "a".
            Assert.Equal(0xca2e9442u, JenkinsHash.Generate(Encoding.ASCII.GetBytes("abc"), 1));
            // The two equal "a" arguments cancel out, leaving only the hash code of "b".
            Assert.Equal("b".GetHashCode(), HashUtils.XORHash("a", "a", "b"));
        }

        [Fact]
        public void FileHelper_ReadAndCopy()
        {
            // A Guid-based directory name keeps concurrent runs from sharing files.
            var root = Path.Combine(Path.GetTempPath(), "lib-fh-" + Guid.NewGuid().ToString("N"));
            var src = Path.Combine(root, "src");
            try
            {
                Directory.CreateDirectory(Path.Combine(src, "sub"));
                File.WriteAllText(Path.Combine(src, "a.txt"), "hello");
                File.WriteAllText(Path.Combine(src, "a.txt.meta"), "meta");
                File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "bee");
                string content;
                // ReadFile reports a missing file by returning false, not by throwing.
                Assert.False(FileHelper.ReadFile(Path.Combine(src, "none.txt"), out content));
                // The copy goes into sub-directories but leaves out files ending in .meta.
                FileHelper.CopyAllExceptMetaFile(src, Path.Combine(root, "dst"));
                Assert.Equal("bee", File.ReadAllText(Path.Combine(root, "dst", "sub", "b.txt")));
                Assert.False(File.Exists(Path.Combine(root, "dst", "a.txt.meta")));
                Assert.True(FileHelper.ReadFile(Path.Combine(root, "dst", "a.txt"), out content) && content == "hello");

                // A target inside the source copies the source once and stops there.
                FileHelper.CopyAll(src, Path.Combine(src, "copy"));
                // The sub-directory is copied inside the new target.
                Assert.Equal("bee", File.ReadAllText(Path.Combine(src, "copy", "sub", "b.txt")));
                // No nested copy of the target appears, so the freshly created target was not
                // copied into itself.
                Assert.False(Directory.Exists(Path.Combine(src, "copy", "copy")));
            }
            finally
            {
                // An IOException during cleanup is ignored so that a leftover lock cannot fail a
                // test that already passed.
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
