// Stand-in for the MiniJSON library: JSON text to plain .NET objects.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
			var parser = new Parser(json);
			object result;
			if (!parser.TryValue(out result))
			{
				return null;
			}
			parser.SkipWhitespace();
			return parser.AtEnd ? result : null;
		}

		private sealed class Parser
		{
			private readonly string _json;
			private int _pos;

			public Parser(string json)
			{
				_json = json;
			}

			public bool AtEnd
			{
				get { return _pos >= _json.Length; }
			}

			public void SkipWhitespace()
			{
				while (_pos < _json.Length && char.IsWhiteSpace(_json[_pos])) _pos++;
			}

			private bool Take(char c)
			{
				SkipWhitespace();
				if (_pos < _json.Length && _json[_pos] == c)
				{
					_pos++;
					return true;
				}
				return false;
			}

			public bool TryValue(out object value)
			{
				value = null;
				SkipWhitespace();
				if (AtEnd) return false;
				char c = _json[_pos];
				if (c == '{')
				{
					_pos++;
					var dict = new Dictionary<string, object>();
					value = dict;
					if (Take('}')) return true;
					do
					{
						SkipWhitespace();
						string key;
						object item;
						if (!TryString(out key) || !Take(':') || !TryValue(out item)) return false;
						dict[key] = item;
					}
					while (Take(','));
					return Take('}');
				}
				if (c == '[')
				{
					_pos++;
					var list = new List<object>();
					value = list;
					if (Take(']')) return true;
					do
					{
						object item;
						if (!TryValue(out item)) return false;
						list.Add(item);
					}
					while (Take(','));
					return Take(']');
				}
				if (c == '"')
				{
					string s;
					bool ok = TryString(out s);
					value = s;
					return ok;
				}
				if (Word("true")) { value = true; return true; }
				if (Word("false")) { value = false; return true; }
				if (Word("null")) { value = null; return true; }
				return TryNumber(out value);
			}

			private bool Word(string word)
			{
				if (string.CompareOrdinal(_json, _pos, word, 0, word.Length) != 0) return false;
				_pos += word.Length;
				return true;
			}

			private bool TryNumber(out object value)
			{
				value = null;
				int start = _pos;
				while (_pos < _json.Length && "+-0123456789.eE".IndexOf(_json[_pos]) >= 0) _pos++;
				string text = _json.Substring(start, _pos - start);
				long l;
				if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
				{
					value = l;
					return true;
				}
				double d;
				if (text.Length > 0 && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				{
					value = d;
					return true;
				}
				return false;
			}

			private bool TryString(out string value)
			{
				value = null;
				if (AtEnd || _json[_pos] != '"') return false;
				_pos++;
				var sb = new StringBuilder();
				while (_pos < _json.Length)
				{
					char c = _json[_pos++];
					if (c == '"')
					{
						value = sb.ToString();
						return true;
					}
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					if (_pos >= _json.Length) return false;
					char e = _json[_pos++];
					switch (e)
					{
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'u':
							int code;
							if (_pos + 4 > _json.Length || !int.TryParse(_json.Substring(_pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code)) return false;
							sb.Append((char)code);
							_pos += 4;
							break;
						case '"': case '\\': case '/': sb.Append(e); break;
						default: return false;
					}
				}
				return false;
			}
		}
	}
}
