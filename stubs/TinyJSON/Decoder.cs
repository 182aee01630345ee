// Stand-in for the TinyJSON library: the parser behind JSON.Load.
using System;
using System.Globalization;
using System.Text;

namespace TinyJSON
{
	/// <summary>
	/// Strict JSON parser. Objects -> ProxyObject (a repeated key keeps the last value), arrays ->
	/// ProxyArray, strings -> ProxyString, true/false -> ProxyBoolean, null -> null, numbers ->
	/// ProxyNumber holding a long when the text is an integer that fits, else a double.
	/// </summary>
	internal sealed class Decoder
	{
		private readonly string _json;
		private int _pos;

		private Decoder(string json)
		{
			_json = json;
		}

		public static Variant Decode(string json)
		{
			if (json == null)
			{
				throw new ArgumentNullException("json");
			}
			var decoder = new Decoder(json);
			Variant result = decoder.ReadValue();
			decoder.SkipWhitespace();
			if (decoder._pos < json.Length)
			{
				throw decoder.Error("Unexpected text after the JSON value");
			}
			return result;
		}

		private DecodeException Error(string message)
		{
			return new DecodeException(message + " at position " + _pos);
		}

		private void SkipWhitespace()
		{
			while (_pos < _json.Length && char.IsWhiteSpace(_json[_pos]))
			{
				_pos++;
			}
		}

		private char Peek()
		{
			SkipWhitespace();
			if (_pos >= _json.Length)
			{
				throw Error("Unexpected end of JSON");
			}
			return _json[_pos];
		}

		private void Expect(char c)
		{
			if (Peek() != c)
			{
				throw Error("Expected '" + c + "'");
			}
			_pos++;
		}

		private Variant ReadValue()
		{
			char c = Peek();
			switch (c)
			{
				case '{': return ReadObject();
				case '[': return ReadArray();
				case '"': return new ProxyString(ReadString());
			}
			if (c == '-' || (c >= '0' && c <= '9'))
			{
				return ReadNumber();
			}
			if (ReadWord("true")) return new ProxyBoolean(true);
			if (ReadWord("false")) return new ProxyBoolean(false);
			if (ReadWord("null")) return null;
			throw Error("Unexpected character '" + c + "'");
		}

		private bool ReadWord(string word)
		{
			if (string.CompareOrdinal(_json, _pos, word, 0, word.Length) == 0)
			{
				_pos += word.Length;
				return true;
			}
			return false;
		}

		private ProxyObject ReadObject()
		{
			var result = new ProxyObject();
			Expect('{');
			if (Peek() == '}')
			{
				_pos++;
				return result;
			}
			while (true)
			{
				if (Peek() != '"')
				{
					throw Error("Expected a string key");
				}
				string key = ReadString();
				Expect(':');
				result[key] = ReadValue();
				char c = Peek();
				_pos++;
				if (c == '}') return result;
				if (c != ',') throw Error("Expected ',' or '}'");
			}
		}

		private ProxyArray ReadArray()
		{
			var result = new ProxyArray();
			Expect('[');
			if (Peek() == ']')
			{
				_pos++;
				return result;
			}
			while (true)
			{
				result.Add(ReadValue());
				char c = Peek();
				_pos++;
				if (c == ']') return result;
				if (c != ',') throw Error("Expected ',' or ']'");
			}
		}

		private string ReadString()
		{
			_pos++; // opening quote
			var sb = new StringBuilder();
			while (true)
			{
				if (_pos >= _json.Length)
				{
					throw Error("Unterminated string");
				}
				char c = _json[_pos++];
				if (c == '"')
				{
					return sb.ToString();
				}
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (_pos >= _json.Length)
				{
					throw Error("Unterminated string");
				}
				char e = _json[_pos++];
				switch (e)
				{
					case '"': sb.Append('"'); break;
					case '\\': sb.Append('\\'); break;
					case '/': sb.Append('/'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						int code;
						if (_pos + 4 > _json.Length || !int.TryParse(_json.Substring(_pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
						{
							throw Error("Bad \\u escape");
						}
						sb.Append((char)code);
						_pos += 4;
						break;
					default:
						throw Error("Bad escape '\\" + e + "'");
				}
			}
		}

		private ProxyNumber ReadNumber()
		{
			int start = _pos;
			bool integer = true;
			while (_pos < _json.Length)
			{
				char c = _json[_pos];
				if (c == '.' || c == 'e' || c == 'E')
				{
					integer = false;
				}
				else if (!(c == '-' || c == '+' || (c >= '0' && c <= '9')))
				{
					break;
				}
				_pos++;
			}
			string text = _json.Substring(start, _pos - start);
			long l;
			if (integer && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
			{
				return new ProxyNumber(l);
			}
			double d;
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return new ProxyNumber(d);
			}
			throw Error("Bad number '" + text + "'");
		}
	}
}
