// Stand-in for the TinyJSON library: the parser behind JSON.Load (Newtonsoft.Json reads the text).
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TinyJSON
{
	/// <summary>
	/// Objects -> ProxyObject (a repeated key keeps the last value), arrays -> ProxyArray,
	/// strings -> ProxyString, true/false -> ProxyBoolean, null -> null, numbers -> ProxyNumber
	/// holding a long when the text is an integer that fits, else a double.
	/// </summary>
	internal static class Decoder
	{
		public static Variant Decode(string json)
		{
			if (json == null)
			{
				throw new ArgumentNullException("json");
			}
			try
			{
				var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, MaxDepth = null };
				JToken token = JToken.ReadFrom(reader, new JsonLoadSettings());
				while (reader.Read())
				{
					// Only comments may follow the value; other text throws.
				}
				return Map(token);
			}
			catch (JsonException e)
			{
				throw new DecodeException(e.Message);
			}
		}

		private static Variant Map(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var obj = new ProxyObject();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						obj[property.Name] = Map(property.Value);
					}
					return obj;
				case JTokenType.Array:
					var array = new ProxyArray();
					foreach (JToken item in (JArray)token)
					{
						array.Add(Map(item));
					}
					return array;
				case JTokenType.String:
					return new ProxyString((string)token);
				case JTokenType.Boolean:
					return new ProxyBoolean((bool)token);
				case JTokenType.Integer:
					// Integers too big for a long come as BigInteger; their text is read as a double.
					object value = ((JValue)token).Value;
					return value is long
						? new ProxyNumber((long)value)
						: new ProxyNumber(double.Parse(((JValue)token).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
				case JTokenType.Float:
					return new ProxyNumber((double)token);
				default:
					return null;
			}
		}
	}
}
