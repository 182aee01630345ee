// Stand-in for the TinyJSON library: the writer behind JSON.Dump (Newtonsoft.Json writes the text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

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
			var text = new StringWriter(CultureInfo.InvariantCulture);
			Write(new JsonTextWriter(text), value);
			return text.ToString();
		}

		private static void Write(JsonWriter writer, object value)
		{
			if (value == null)
			{
				writer.WriteNull();
			}
			else if (value is ProxyObject)
			{
				writer.WriteStartObject();
				foreach (var pair in (ProxyObject)value)
				{
					writer.WritePropertyName(pair.Key);
					Write(writer, pair.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is Variant && !(value is ProxyArray))
			{
				// ProxyString, ProxyNumber, ProxyBoolean: written as the value they hold.
				Write(writer, ((Variant)value).Scalar);
			}
			else if (value is string || value is char || value is Enum)
			{
				writer.WriteValue(value.ToString());
			}
			else if (value is bool)
			{
				writer.WriteValue((bool)value);
			}
			else if (value is float)
			{
				writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is double)
			{
				writer.WriteRawValue(((double)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is IConvertible && value.GetType().IsPrimitive || value is decimal)
			{
				writer.WriteRawValue(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)value)
				{
					Write(writer, item);
				}
				writer.WriteEndArray();
			}
			else
			{
				WriteObject(writer, value);
			}
		}

		private static void WriteObject(JsonWriter writer, object value)
		{
			writer.WriteStartObject();
			foreach (Type type in Hierarchy(value.GetType()))
			{
				foreach (FieldInfo field in type.GetFields(DeclaredInstance))
				{
					if (!IsWritten(field, field.IsPublic) || field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					writer.WritePropertyName(field.Name);
					Write(writer, field.GetValue(value));
				}
				foreach (PropertyInfo property in type.GetProperties(DeclaredInstance))
				{
					if (!IsWritten(property, false) || !property.CanRead || property.GetIndexParameters().Length > 0)
					{
						continue;
					}
					writer.WritePropertyName(property.Name);
					Write(writer, property.GetValue(value, null));
				}
			}
			writer.WriteEndObject();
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
	}
}
