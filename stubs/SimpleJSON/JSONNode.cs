// Stand-in for the SimpleJSON library: JSONNode, the base of a JSON tree whose scalars are kept as text.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	/// <summary>
	/// Base node. Nodes that are not objects index to null by key; nodes that are not arrays index
	/// to null by position (JSONLazyCreator, the missing-key placeholder, overrides both).
	/// </summary>
	public abstract class JSONNode
	{
		public virtual JSONNode this[string key]
		{
			get { return null; }
			set { }
		}

		public virtual JSONNode this[int index]
		{
			get { return null; }
			set { }
		}

		/// <summary>The text of a JSONData; "" for every other node.</summary>
		public virtual string Value
		{
			get { return ""; }
		}

		/// <summary>Elements of an array or pairs of an object; 0 for other nodes.</summary>
		public virtual int Count
		{
			get { return 0; }
		}

		/// <summary>Value read as an int with the invariant culture; text that does not parse gives 0.</summary>
		public int AsInt
		{
			get
			{
				int result;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
			}
		}

		/// <summary>Value read as a float with the invariant culture; text that does not parse gives 0.</summary>
		public float AsFloat
		{
			get
			{
				float result;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
			}
		}

		/// <summary>This node as an object, or null if it is not one.</summary>
		public JSONClass AsObject
		{
			get { return this as JSONClass; }
		}

		/// <summary>Compact JSON text; JSONData values are always written as strings.</summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			WriteTo(sb);
			return sb.ToString();
		}

		internal abstract void WriteTo(StringBuilder sb);

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append(JsonConvert.ToString(s));
		}

		/// <summary>
		/// Parses JSON text (read by Newtonsoft.Json). Objects become JSONClass, arrays JSONArray,
		/// and every scalar a JSONData holding its text (strings unescaped; true, false and null
		/// as written; integers as written, other numbers as decimals keep their digits, e.g.
		/// "1.50", while an exponent is spelled out: 1e3 gives "1000").
		/// Malformed text throws JSONParseException.
		/// </summary>
		public static JSONNode Parse(string json)
		{
			try
			{
				var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal, MaxDepth = null };
				JToken token = JToken.ReadFrom(reader, new JsonLoadSettings());
				while (reader.Read())
				{
					// Only comments may follow the value; other text throws.
				}
				return Map(token);
			}
			catch (JsonException e)
			{
				throw new JSONParseException(e.Message);
			}
		}

		private static JSONNode Map(JToken token)
		{
			if (token is JObject)
			{
				var obj = new JSONClass();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					obj[property.Name] = Map(property.Value);
				}
				return obj;
			}
			if (token is JArray)
			{
				var arr = new JSONArray();
				foreach (JToken item in (JArray)token)
				{
					arr.Add(Map(item));
				}
				return arr;
			}
			object value = ((JValue)token).Value;
			if (value is bool)
			{
				return new JSONData((bool)value ? "true" : "false");
			}
			return new JSONData(value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}

	public class JSONParseException : System.Exception
	{
		public JSONParseException(string message) : base(message) {}
	}
}
