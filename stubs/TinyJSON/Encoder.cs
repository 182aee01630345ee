// Stand-in for the TinyJSON library: the writer behind JSON.Dump.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace TinyJSON
{
	/// <summary>
	/// Compact JSON, no whitespace. null -> null; bool -> true/false; numbers in invariant culture
	/// (float/double round-trip form); string/char -> escaped string; enum -> its name as a string;
	/// Variant -> its own JSON; IDictionary -> object (keys as invariant text, enum keys by name,
	/// in the dictionary's order); other IEnumerable -> array; any other object -> object of its
	/// members, base class first, per class its fields then its properties, each in declaration
	/// order. Fields: public ones, non-public only with [Include]. Properties: only with [Include].
	/// Never [Exclude] or [NonSerialized] members, statics or indexers. No type hints.
	/// </summary>
	internal static class Encoder
	{
		private const BindingFlags DeclaredInstance =
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static string Encode(object value)
		{
			var sb = new StringBuilder();
			Write(sb, value);
			return sb.ToString();
		}

		private static void Write(StringBuilder sb, object value)
		{
			if (value == null)
			{
				sb.Append("null");
			}
			else if (value is Variant)
			{
				WriteVariant(sb, (Variant)value);
			}
			else if (value is string || value is char)
			{
				WriteString(sb, value.ToString());
			}
			else if (value is bool)
			{
				sb.Append((bool)value ? "true" : "false");
			}
			else if (value is Enum)
			{
				WriteString(sb, value.ToString());
			}
			else if (value is float)
			{
				sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is double)
			{
				sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is IConvertible && value.GetType().IsPrimitive || value is decimal)
			{
				sb.Append(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					sb.Append(':');
					Write(sb, entry.Value);
				}
				sb.Append('}');
			}
			else if (value is IEnumerable)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					if (!first) sb.Append(',');
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
			}
			else
			{
				WriteObject(sb, value);
			}
		}

		private static void WriteVariant(StringBuilder sb, Variant v)
		{
			if (v is ProxyObject)
			{
				sb.Append('{');
				bool first = true;
				foreach (var pair in (ProxyObject)v)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, pair.Key);
					sb.Append(':');
					Write(sb, pair.Value);
				}
				sb.Append('}');
			}
			else if (v is ProxyArray)
			{
				sb.Append('[');
				bool first = true;
				foreach (var item in (ProxyArray)v)
				{
					if (!first) sb.Append(',');
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
			}
			else if (v is ProxyString)
			{
				WriteString(sb, v.ToString());
			}
			else if (v is ProxyNumber)
			{
				Write(sb, v.Scalar);
			}
			else
			{
				sb.Append(v.ToString());
			}
		}

		private static void WriteObject(StringBuilder sb, object value)
		{
			sb.Append('{');
			bool first = true;
			foreach (Type type in Hierarchy(value.GetType()))
			{
				foreach (FieldInfo field in type.GetFields(DeclaredInstance))
				{
					if (!IsWritten(field, field.IsPublic) || field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					WriteMember(sb, ref first, field.Name, field.GetValue(value));
				}
				foreach (PropertyInfo property in type.GetProperties(DeclaredInstance))
				{
					if (!IsWritten(property, false) || !property.CanRead || property.GetIndexParameters().Length > 0)
					{
						continue;
					}
					WriteMember(sb, ref first, property.Name, property.GetValue(value, null));
				}
			}
			sb.Append('}');
		}

		private static void WriteMember(StringBuilder sb, ref bool first, string name, object memberValue)
		{
			if (!first) sb.Append(',');
			first = false;
			WriteString(sb, name);
			sb.Append(':');
			Write(sb, memberValue);
		}

		/// <summary>[Exclude] always wins; [Include] adds what is not written by default.</summary>
		internal static bool IsWritten(MemberInfo member, bool byDefault)
		{
			if (member.IsDefined(typeof(ExcludeAttribute), true))
			{
				return false;
			}
			return byDefault || member.IsDefined(typeof(IncludeAttribute), true);
		}

		/// <summary>The type and its bases, the root first (object itself has no members).</summary>
		internal static List<Type> Hierarchy(Type type)
		{
			var result = new List<Type>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				result.Insert(0, t);
			}
			return result;
		}

		private static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
		}
	}
}
