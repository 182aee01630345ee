// Stand-in for the TinyJSON library: ProxyObject, a JSON object (keys keep their order of arrival).
using System.Collections;
using System.Collections.Generic;

namespace TinyJSON
{
	public sealed class ProxyObject : Variant, IEnumerable<KeyValuePair<string, Variant>>
	{
		private readonly Dictionary<string, Variant> _dict = new Dictionary<string, Variant>();

		/// <summary>A missing key gives null; setting a key adds or replaces it.</summary>
		public override Variant this[string key]
		{
			get
			{
				Variant v;
				_dict.TryGetValue(key, out v);
				return v;
			}
			set { _dict[key] = value; }
		}

		public int Count
		{
			get { return _dict.Count; }
		}

		public bool Contains(string key)
		{
			return _dict.ContainsKey(key);
		}

		public bool TryGetValue(string key, out Variant value)
		{
			return _dict.TryGetValue(key, out value);
		}

		public IEnumerator<KeyValuePair<string, Variant>> GetEnumerator()
		{
			return _dict.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return Encoder.Encode(this);
		}
	}
}
