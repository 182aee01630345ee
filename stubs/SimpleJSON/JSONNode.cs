// Stand-in for the SimpleJSON library: JSONNode, the base of a JSON tree whose scalars are kept as text.
using System.Globalization;
using System.Text;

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
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		/// <summary>
		/// Parses JSON text. Objects become JSONClass, arrays JSONArray, and every scalar a JSONData
		/// holding its text (strings unescaped; numbers, true, false and null as written).
		/// Malformed text throws JSONParseException.
		/// </summary>
		public static JSONNode Parse(string json)
		{
			int pos = 0;
			JSONNode result = ParseValue(json, ref pos);
			SkipWhitespace(json, ref pos);
			if (pos < json.Length)
			{
				throw new JSONParseException("Unexpected text after the JSON value at position " + pos);
			}
			return result;
		}

		private static void SkipWhitespace(string json, ref int pos)
		{
			while (pos < json.Length && char.IsWhiteSpace(json[pos])) pos++;
		}

		private static char Next(string json, ref int pos)
		{
			SkipWhitespace(json, ref pos);
			if (pos >= json.Length) throw new JSONParseException("Unexpected end of JSON");
			return json[pos];
		}

		private static JSONNode ParseValue(string json, ref int pos)
		{
			char c = Next(json, ref pos);
			if (c == '{')
			{
				var obj = new JSONClass();
				pos++;
				if (Next(json, ref pos) == '}') { pos++; return obj; }
				while (true)
				{
					if (Next(json, ref pos) != '"') throw new JSONParseException("Expected a string key at position " + pos);
					string key = ParseString(json, ref pos);
					if (Next(json, ref pos) != ':') throw new JSONParseException("Expected ':' at position " + pos);
					pos++;
					obj[key] = ParseValue(json, ref pos);
					char end = Next(json, ref pos);
					pos++;
					if (end == '}') return obj;
					if (end != ',') throw new JSONParseException("Expected ',' or '}' at position " + (pos - 1));
				}
			}
			if (c == '[')
			{
				var arr = new JSONArray();
				pos++;
				if (Next(json, ref pos) == ']') { pos++; return arr; }
				while (true)
				{
					arr.Add(ParseValue(json, ref pos));
					char end = Next(json, ref pos);
					pos++;
					if (end == ']') return arr;
					if (end != ',') throw new JSONParseException("Expected ',' or ']' at position " + (pos - 1));
				}
			}
			if (c == '"')
			{
				return new JSONData(ParseString(json, ref pos));
			}
			int start = pos;
			while (pos < json.Length && (char.IsLetterOrDigit(json[pos]) || json[pos] == '-' || json[pos] == '+' || json[pos] == '.'))
			{
				pos++;
			}
			if (pos == start) throw new JSONParseException("Unexpected character '" + c + "' at position " + pos);
			return new JSONData(json.Substring(start, pos - start));
		}

		private static string ParseString(string json, ref int pos)
		{
			pos++; // opening quote
			var sb = new StringBuilder();
			while (true)
			{
				if (pos >= json.Length) throw new JSONParseException("Unterminated string");
				char c = json[pos++];
				if (c == '"') return sb.ToString();
				if (c != '\\') { sb.Append(c); continue; }
				if (pos >= json.Length) throw new JSONParseException("Unterminated string");
				char e = json[pos++];
				switch (e)
				{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						int code;
						if (pos + 4 > json.Length || !int.TryParse(json.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
						{
							throw new JSONParseException("Bad \\u escape at position " + pos);
						}
						sb.Append((char)code);
						pos += 4;
						break;
					default: sb.Append(e); break; // \" \\ \/
				}
			}
		}
	}

	public class JSONParseException : System.Exception
	{
		public JSONParseException(string message) : base(message) {}
	}
}
