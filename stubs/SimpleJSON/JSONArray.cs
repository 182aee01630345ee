// Stand-in for the SimpleJSON library: JSONArray, a JSON array.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> _list = new List<JSONNode>();

		/// <summary>An index out of range throws ArgumentOutOfRangeException.</summary>
		public override JSONNode this[int index]
		{
			get { return _list[index]; }
			set { _list[index] = value; }
		}

		public override int Count
		{
			get { return _list.Count; }
		}

		public void Add(JSONNode item)
		{
			_list.Add(item);
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < _list.Count; i++)
			{
				if (i > 0) sb.Append(',');
				if (_list[i] == null) sb.Append("null");
				else _list[i].WriteTo(sb);
			}
			sb.Append(']');
		}
	}
}
