// Stand-in for the SimpleJSON library: JSONData, a scalar kept as its text.
using System.Text;

namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		private readonly string _value;

		public JSONData(string value)
		{
			_value = value;
		}

		public override string Value
		{
			get { return _value; }
		}

		/// <summary>Always written as a JSON string, numbers included.</summary>
		internal override void WriteTo(StringBuilder sb)
		{
			WriteString(sb, _value);
		}
	}
}
