// Stand-in for the TinyJSON library: ProxyArray, a JSON array.
using System.Collections;
using System.Collections.Generic;

namespace TinyJSON
{
	public sealed class ProxyArray : Variant, IEnumerable<Variant>
	{
		private readonly List<Variant> _list = new List<Variant>();

		/// <summary>An index out of range throws ArgumentOutOfRangeException.</summary>
		public override Variant this[int index]
		{
			get { return _list[index]; }
			set { _list[index] = value; }
		}

		public int Count
		{
			get { return _list.Count; }
		}

		public void Add(Variant item)
		{
			_list.Add(item);
		}

		public IEnumerator<Variant> GetEnumerator()
		{
			return _list.GetEnumerator();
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
