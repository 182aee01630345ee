// Stand-in for the MiniJSON library: JSON text to plain .NET objects (Newtonsoft.Json reads the text).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Objects become Dictionary&lt;string, object&gt; (a repeated key keeps the last value),
		/// arrays List&lt;object&gt;, strings string, integers that fit long, other numbers double,
		/// true/false bool, null null. Null or malformed text gives null.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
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
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Map(JToken token)
		{
			if (token is JObject)
			{
				var dict = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					dict[property.Name] = Map(property.Value);
				}
				return dict;
			}
			if (token is JArray)
			{
				return token.Select(Map).ToList();
			}
			var value = (JValue)token;
			// Integers too big for a long come as BigInteger; their text is read as a double.
			return value.Type == JTokenType.Integer && !(value.Value is long)
				? double.Parse(value.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)
				: value.Value;
		}
	}
}
