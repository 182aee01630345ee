// Stand-in for the TinyJSON library: the scalar Variants (number, string, boolean).
using System;

namespace TinyJSON
{
	/// <summary>A JSON number; parsed integers are kept as long, other numbers as double.</summary>
	public sealed class ProxyNumber : Variant
	{
		private readonly IConvertible _value;

		public ProxyNumber(IConvertible value)
		{
			_value = value;
		}

		internal override IConvertible Scalar
		{
			get { return _value; }
		}

		/// <summary>Invariant text of the number, e.g. "12" or "0.5".</summary>
		public override string ToString()
		{
			return _value.ToString(Invariant);
		}
	}

	public sealed class ProxyString : Variant
	{
		private readonly string _value;

		public ProxyString(string value)
		{
			_value = value;
		}

		internal override IConvertible Scalar
		{
			get { return _value; }
		}

		/// <summary>The string itself, unquoted.</summary>
		public override string ToString()
		{
			return _value;
		}
	}

	public sealed class ProxyBoolean : Variant
	{
		private readonly bool _value;

		public ProxyBoolean(bool value)
		{
			_value = value;
		}

		internal override IConvertible Scalar
		{
			get { return _value; }
		}

		/// <summary>"true" or "false", as in JSON.</summary>
		public override string ToString()
		{
			return _value ? "true" : "false";
		}
	}
}
