/*
 * Fills placeholders in a text template with named values. The constructor parses the template
 * once into Substitution records holding each placeholder's name, position, length and either a
 * format or plural forms. The records are sorted from the last placeholder to the first. ToString
 * copies the template into a builder and, in that order, cuts each placeholder out and inserts its
 * value, so offsets of placeholders still pending never shift. Values come from a dictionary or
 * from an object's public properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

[DebuggerDisplay("{_template}")]
public class StringTemplate
{
    [DebuggerDisplay("{Start} {Template}")]
    private class Substitution
    {
        public readonly string Name;
        public readonly string Template;
        public readonly int    Start;
        public readonly int    Length;
        public readonly string Format;

        public readonly string[] Plural;
        /// <summary>
        /// Set for '{~name}': when the name has a value, the placeholder is removed and nothing is
        /// inserted.
        /// </summary>
        public          bool     EmptyString;

        public Substitution(string name, string template, int start, int length, string format = null, string[] plural = null)
        {
            Name     = name;
            Template = template;
            Start    = start;
            Length   = length;
            Format   = format;
            Plural   = plural;
        }

        /// <summary>
        /// Three-way rule: 1, 21 and 101 give 0; 2 to 4 and 22 to 24 give 1; 0, 5 to 20 and 111 to
        /// 114 give 2. The hundreds check runs first, so 112 becomes 12 and returns 2, while 122
        /// becomes 22, then 2, and returns 1.
        /// </summary>
        private static long RussianPlural(long l)
        {
            if (l < 0)
            {
                l = -l;
            }

            l %= 100;
            if (l >= 11 && l <= 19)
            {
                return 2;
            }

            l %= 10;
            if (l >= 1 && l <= 4)
            {
                switch (l - 1)
                {
                    case 0: return 0;
                    case 1:
                    case 2:
                    case 3: return 1;
                }
            }

            return 2;
        }

        /// <summary>
        /// Index 0 only for 1 and -1; every other count, 0 included, gives 1.
        /// </summary>
        private static long EnglishPlural(long l)
        {
            if (l < 0)
            {
                l = -l;
            }

            return l == 1 ? 0 : 1;
        }

        /// <summary>
        /// Three forms use the three-way rule and two forms the one-or-other rule. Any other
        /// non-empty list yields its first entry, and no list yields null, which the caller
        /// replaces with the Template text.
        /// </summary>
        public string SelectPlural(long l)
        {
            if (Plural == null || Plural.Length == 0)
            {
                return null;
            }

            if (Plural.Length == 3)
            {
                return Plural[RussianPlural(l)];
            }

            if (Plural.Length == 2)
            {
                return Plural[EnglishPlural(l)];
            }

            return Plural[0];
        }

        /// <summary>
        /// Any IConvertible value, strings included, goes through ToInt64 with the provider, which
        /// throws when it cannot convert. Other values count as 1 and take the singular form.
        /// </summary>
        public string SelectPlural(object value, IFormatProvider provider)
        {
            var convertible = value as IConvertible;
            if (convertible != null)
            {
                return SelectPlural(convertible.ToInt64(provider));
            }

            if (value is string)
            {
                return SelectPlural(long.Parse(value.ToString()), provider);
            }

            return SelectPlural(1);
        }
    }

    private readonly Substitution[] _substitutions;
    private readonly string         _template;

    public StringTemplate(string template)
    {
        if (template == null)
        {
            throw new ArgumentNullException(nameof(template));
        }

        _template      = template;
        _substitutions = Parse(template);
    }

    /// <summary>
    /// 0 when the template has no '{'.
    /// </summary>
    public int CountTemplates => _substitutions?.Length ?? 0;

    private enum FSMState
    {
        String,
        Key,
        Format,
        Plural
    }

    /// <summary>
    /// Scans once, a character per step. A '{' opens a placeholder and records its index. In Key
    /// state '@' or '~' act as markers only right after the '{', so at most one takes effect and a
    /// later one joins the name. A ':' switches to Format, or to Plural after '@'. A '}' in any
    /// inner state stores a Substitution and resets the builders and flags.
    /// </summary>
    private Substitution[] Parse(string template)
    {
        if (!template.Contains("{")) return null;

        var nameBuilder     = new StringBuilder();
        var formatBuilder   = new StringBuilder();
        var templateBuilder = new StringBuilder();
        var pluralBuilder   = new StringBuilder();
        var subs            = new List<Substitution>();
        var current         = FSMState.String;

        var length = template.Length;
        var start  = 0;

        var isPlural      = false;
        var isEmptyString = false;

        for (var i = 0; i != length; i++)
        {
            var c = template[i];

            switch (current)
            {
                case FSMState.String:
                    if (c == '{')
                    {
                        current = FSMState.Key;
                        start   = i;
                    }

                    break;

                case FSMState.Key:
                    if (c == '}')
                    {
                        current = FSMState.String;
                        // With no ':' the format stays null. '{@n}' also closes here with no
                        // plural forms, so it is filled like a plain value.
                        var element = new Substitution(
                                                       nameBuilder.ToString(),
                                                       templateBuilder.ToString(),
                                                       start,
                                                       i - start + 1,
                                                       formatBuilder.Length == 0 ? null : formatBuilder.ToString());
                        element.EmptyString = isEmptyString;
                        subs.Add(element);
                        nameBuilder.Length   = 0;
                        templateBuilder.Length = 0;
                        formatBuilder.Length = 0;
                        pluralBuilder.Length = 0;
                        isPlural             = false;
                        isEmptyString        = false;
                    }
                    else
                    {
                        templateBuilder.Append(c);
                        if (c == '@' && i == start + 1)
                        {
                            isPlural = true;
                        }
                        else if (c == '~' && i == start + 1)
                        {
                            isEmptyString = true;
                        }
                        else if (c == ':')
                        {
                            // name:Format
                            current = isPlural ? FSMState.Plural : FSMState.Format;
                            isPlural = false;
                        }
                        else
                        {
                            nameBuilder.Append(c);
                            // A '{' inside a key returns the scan to plain text without recording
                            // a new start.
                            if (c == '{')
                            {
                                current = FSMState.String;
                            }
                        }
                    }

                    break;

                case FSMState.Plural:
                    if (c == '}')
                    {
                        current = FSMState.String;
                        // The text after ':' becomes the forms, e.g. 'item,items' gives two;
                        // Format stays null, so plural values never reach MakeString.
                        var element = new Substitution(
                                                       nameBuilder.ToString(),
                                                       templateBuilder.ToString(),
                                                       start,
                                                       i - start + 1,
                                                       null,
                                                       ParsePlural(pluralBuilder.ToString()));
                        element.EmptyString = isEmptyString;
                        subs.Add(element);
                        nameBuilder.Length   = 0;
                        templateBuilder.Length = 0;
                        formatBuilder.Length = 0;
                        pluralBuilder.Length = 0;
                        isPlural             = false;
                        isEmptyString        = false;
                    }
                    else
                    {
                        templateBuilder.Append(c);
                        pluralBuilder.Append(c);
                    }

                    break;

                case FSMState.Format:
                    if (c == '}')
                    {
                        current = FSMState.String;
                        var element = new Substitution(
                                                       nameBuilder.ToString(),
                                                       templateBuilder.ToString(),
                                                       start,
                                                       i - start + 1,
                                                       formatBuilder.Length == 0 ? null : formatBuilder.ToString());
                        element.EmptyString = isEmptyString;
                        subs.Add(element);
                        nameBuilder.Length   = 0;
                        templateBuilder.Length = 0;
                        formatBuilder.Length = 0;
                        isPlural             = false;
                        isEmptyString        = false;
                    }
                    else
                    {
                        // Everything after the first ':' belongs to the format, so '{t:hh:mm}'
                        // gives the format 'hh:mm'.
                        formatBuilder.Append(c);
                        templateBuilder.Append(c);
                    }

                    break;

                default:
                    break;
            }
        }

        // Ending inside a placeholder throws. The quoted snippet starts at the last space, comma
        // or brace at or before five characters ahead of the '{', or at 0, and ends ten characters
        // past it: with start 20 and a space at 12, characters 12 to 29 are quoted.
        if (current != FSMState.String)
        {
             var sIndex = Math.Max(start - 5, 0);
             sIndex = Math.Max(0, template.LastIndexOfAny(new[] { ' ', ',', '{', '}'}, sIndex));
             var sLength = Math.Min(start + 10, template.Length) - sIndex;
            throw new ArgumentException($"Token '}}' expected from the {start} position near '{template.Substring(sIndex, sLength)}'.", nameof(template));
        }

        // Last placeholder first, so each removal and insertion in ToString happens to the right
        // of every placeholder still pending.
        subs.Sort(Comparer);

        return subs.ToArray();
    }

    /// <summary>
    /// Splits on ',' and trims, so 'item, items' gives 'item' and 'items'; text with no comma gives
    /// one form, always returned.
    /// </summary>
    private string[] ParsePlural(string p)
    {
        var items = p.Split(',');
        if (items.Length == 0) return null;

        for (var i = 0; i != items.Length; i++)
        {
            items[i] = items[i].Trim();
        }

        return items;
    }

    private static readonly Comparison<Substitution> Comparer = Compare;

    private static int Compare(Substitution a, Substitution b)
    {
        return b.Start - a.Start;
    }

    public bool IsValid(IDictionary<string, object> parameters = null)
    {
        // Zero substitutions. Always valid.
        if (_substitutions == null) return true;

        // No any parameters, but delivered.
        if (parameters == null) return false;

        // Additional means is not important.
        for (var i = 0; i != _substitutions.Length; i++)
        {
            var substitution = _substitutions[i];
            // The dictionary's own key comparer decides the match, so case sensitivity follows the
            // dictionary the caller passes.
            if (!parameters.ContainsKey(substitution.Name))
            {
                return false;
            }
        }

        return true;
    }

    public override string ToString()
    {
        return _template;
    }

    /// <summary>
    /// Compares the template text ordinally with another template's text or with a plain string;
    /// GetHashCode uses the same text.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is StringTemplate template)
        {
            return _template.Equals(template._template);
        }

        if (obj is string str)
        {
            return _template.Equals(str);
        }

        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return _template.GetHashCode();
    }

    /// <summary>
    /// The format is applied only to IFormattable values whose placeholder has one. Other
    /// IConvertible values use the provider, and the rest use ToString(). Null returns null, so the
    /// caller inserts the inner text, e.g. 'name' for '{name}'.
    /// </summary>
    private static string MakeString(object value, string format, IFormatProvider formatProvider)
    {
        if (value == null) return null;

        var formattable = value as IFormattable;
        var convertible = value as IConvertible;

        if (formattable != null && format != null)
        {
            return formattable.ToString(format, formatProvider);
        }

        if (convertible != null)
        {
            return convertible.ToString(formatProvider);
        }

        return value.ToString();
    }

    [DebuggerStepThrough]
    public static implicit operator StringTemplate(string value)
    {
        return string.IsNullOrEmpty(value) ? null : new StringTemplate(value);
    }

    /// <summary>
    /// Maps each public property of the runtime type by name, so new { count = 3 } fills '{count}';
    /// extra properties are ignored.
    /// </summary>
    public string ToString(object parameters)
    {
        var map = new Dictionary<string, object>();

        var properties = parameters.GetType().GetProperties();
        for (var i = 0; i != properties.Length; i++)
        {
            var p = properties[i];
            map[p.Name] = p.GetValue(parameters, null);
        }

        return ToString(map);
    }

    public string ToString(IDictionary<string, object> parameters)
    {
        return ToString(parameters, null);
    }

    public string ToString(IDictionary<string, object> parameters, IFormatProvider formatProvider)
    {
        if (_substitutions == null) return _template;

        var result = new StringBuilder(_template);

        for (var i = 0; i != _substitutions.Length; i++)
        {
            var substitution = _substitutions[i];

            if (!parameters.TryGetValue(substitution.Name, out var value)) continue;

            result.Remove(substitution.Start, substitution.Length);

            if (!substitution.EmptyString)
            {
                if (substitution.Plural == null)
                {
                    result.Insert(substitution.Start, MakeString(value, substitution.Format, formatProvider) ?? substitution.Template);
                }
                else
                {
                    result.Insert(substitution.Start, substitution.SelectPlural(value, formatProvider) ?? substitution.Template);
                }
            }
        }

        return result.ToString();
    }
}
