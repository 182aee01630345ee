// Stand-in for the TinyJSON library: Variant.Make, building typed objects from parsed JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace TinyJSON
{
	/// <summary>
	/// null -> default of the type; Variant types -> the value itself; enums from their name
	/// (case-sensitive) or number; numbers, bools and strings through invariant conversion; T[],
	/// List&lt;T&gt; from arrays; Dictionary&lt;K,V&gt; from objects; any other type is created
	/// with its parameterless constructor (public or not) and gets the same members Dump writes,
	/// matched by name; keys with no member are ignored, members with no key keep their value.
	/// </summary>
	internal static class Maker
	{
		private const BindingFlags DeclaredInstance =
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static object Make(Variant v, Type type)
		{
			if (v == null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (typeof(Variant).IsAssignableFrom(type))
			{
				return v;
			}
			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
			{
				return Make(v, underlying);
			}
			if (type.IsEnum)
			{
				return v is ProxyString
					? Enum.Parse(type, v.ToString())
					: Enum.ToObject(type, v.Scalar.ToInt64(CultureInfo.InvariantCulture));
			}
			if (type == typeof(string))
			{
				return v.ToString();
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return Convert.ChangeType(v.Scalar, type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray)
			{
				var items = (ProxyArray)v;
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					array.SetValue(Make(items[i], elementType), i);
				}
				return array;
			}
			if (type.IsGenericType)
			{
				Type definition = type.GetGenericTypeDefinition();
				Type[] args = type.GetGenericArguments();
				if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>))
				{
					var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args));
					foreach (Variant item in (ProxyArray)v)
					{
						list.Add(Make(item, args[0]));
					}
					return list;
				}
				if (definition == typeof(Dictionary<,>) || definition == typeof(IDictionary<,>))
				{
					var dict = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
					foreach (KeyValuePair<string, Variant> pair in (ProxyObject)v)
					{
						dict[MakeKey(pair.Key, args[0])] = Make(pair.Value, args[1]);
					}
					return dict;
				}
			}
			return MakeObject((ProxyObject)v, type);
		}

		private static object MakeKey(string key, Type type)
		{
			if (type.IsEnum)
			{
				return Enum.Parse(type, key);
			}
			return Convert.ChangeType(key, type, CultureInfo.InvariantCulture);
		}

		private static object MakeObject(ProxyObject json, Type type)
		{
			object result = Activator.CreateInstance(type, true);
			foreach (Type t in Encoder.Hierarchy(type))
			{
				foreach (FieldInfo field in t.GetFields(DeclaredInstance))
				{
					Variant value;
					if (Encoder.IsWritten(field, field.IsPublic) && !field.IsDefined(typeof(NonSerializedAttribute), false)
						&& json.TryGetValue(field.Name, out value))
					{
						field.SetValue(result, Make(value, field.FieldType));
					}
				}
				foreach (PropertyInfo property in t.GetProperties(DeclaredInstance))
				{
					Variant value;
					if (Encoder.IsWritten(property, false) && property.CanWrite && property.GetIndexParameters().Length == 0
						&& json.TryGetValue(property.Name, out value))
					{
						property.SetValue(result, Make(value, property.PropertyType), null);
					}
				}
			}
			return result;
		}
	}
}
