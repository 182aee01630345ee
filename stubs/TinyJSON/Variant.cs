// Stand-in for the TinyJSON library: Variant, the base of every parsed JSON value.
using System;
using System.Globalization;

namespace TinyJSON
{
	/// <summary>
	/// A parsed JSON value. Scalars convert to numbers, bools and strings with the invariant
	/// culture (strings are parsed, numbers are formatted). Indexers throw InvalidCastException
	/// on a value that is not an object (string key) or an array (int index).
	/// </summary>
	public abstract class Variant
	{
		protected static readonly IFormatProvider Invariant = CultureInfo.InvariantCulture;

		public virtual Variant this[string key]
		{
			get { throw new InvalidCastException("Cannot index " + GetType().Name + " by key"); }
			set { throw new InvalidCastException("Cannot index " + GetType().Name + " by key"); }
		}

		public virtual Variant this[int index]
		{
			get { throw new InvalidCastException("Cannot index " + GetType().Name + " by position"); }
			set { throw new InvalidCastException("Cannot index " + GetType().Name + " by position"); }
		}

		/// <summary>The scalar as an IConvertible; objects and arrays throw.</summary>
		internal virtual IConvertible Scalar
		{
			get { throw new InvalidCastException("Cannot convert " + GetType().Name + " to a value"); }
		}

		/// <summary>Builds a T from this value (fields by name, arrays, lists, dictionaries, enums).</summary>
		public T Make<T>()
		{
			return (T)Maker.Make(this, typeof(T));
		}

		public static implicit operator bool(Variant v) { return v.Scalar.ToBoolean(Invariant); }
		public static implicit operator int(Variant v) { return v.Scalar.ToInt32(Invariant); }
		public static implicit operator long(Variant v) { return v.Scalar.ToInt64(Invariant); }
		public static implicit operator float(Variant v) { return v.Scalar.ToSingle(Invariant); }
		public static implicit operator double(Variant v) { return v.Scalar.ToDouble(Invariant); }

		/// <summary>A null Variant (missing key or JSON null) gives a null string.</summary>
		public static implicit operator string(Variant v) { return v == null ? null : v.ToString(); }
	}
}
