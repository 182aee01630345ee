// Stand-in for the SimpleJSON library: JSONClass, a JSON object (keys keep their order of arrival).
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Pairs a dictionary with a key list, so enumeration, Count and written JSON follow
	/// first-insertion order; a replaced key keeps its place.
	/// </summary>
	public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
	{
		private readonly Dictionary<string, JSONNode> _dict = new Dictionary<string, JSONNode>();
		private readonly List<string> _keys = new List<string>();

		/// <summary>A missing key gives a JSONLazyCreator placeholder; setting adds or replaces.</summary>
		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return _dict.TryGetValue(key, out node) ? node : new JSONLazyCreator();
			}
			set
			{
				if (!_dict.ContainsKey(key))
				{
					_keys.Add(key);
				}
				_dict[key] = value;
			}
		}

		public override int Count
		{
			get { return _keys.Count; }
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
		{
			foreach (string key in _keys)
			{
				yield return new KeyValuePair<string, JSONNode>(key, _dict[key]);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < _keys.Count; i++)
			{
				if (i > 0) sb.Append(',');
				WriteString(sb, _keys[i]);
				sb.Append(':');
				JSONNode node = _dict[_keys[i]];
				if (node == null) sb.Append("null");
				else node.WriteTo(sb);
			}
			sb.Append('}');
		}
	}
}
