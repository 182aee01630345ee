// Stand-in for the SimpleJSON library: JSONLazyCreator, the placeholder a JSONClass gives for a missing key.
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Reads as empty: Value "", Count 0, AsInt/AsFloat 0, and indexing it gives another
	/// placeholder, so chained lookups on missing keys do not throw. Nothing is ever attached.
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		internal JSONLazyCreator()
		{
		}

		public override JSONNode this[string key]
		{
			get { return new JSONLazyCreator(); }
			set { }
		}

		public override JSONNode this[int index]
		{
			get { return new JSONLazyCreator(); }
			set { }
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append("null");
		}
	}
}
