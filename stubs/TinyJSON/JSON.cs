// Stand-in for the TinyJSON library: JSON text to Variant trees (Load), objects to JSON text (Dump), Variants to objects (Make).
using System;

namespace TinyJSON
{
	[Flags]
	public enum EncodeOptions
	{
		None = 0,
		// Type hints ("@type") are never written by this stand-in, so this flag changes nothing.
		NoTypeHints = 1
	}

	/// <summary>Writes a non-public field or any property that Dump would otherwise skip.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class IncludeAttribute : Attribute {}

	/// <summary>Keeps a field or property out of Dump and Make.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class ExcludeAttribute : Attribute {}

	public static class JSON
	{
		/// <summary>Parses JSON text; throws DecodeException on malformed text. JSON null gives null.</summary>
		public static Variant Load(string json)
		{
			return Decoder.Decode(json);
		}

		public static string Dump(object data)
		{
			return Dump(data, EncodeOptions.None);
		}

		public static string Dump(object data, EncodeOptions options)
		{
			return Encoder.Encode(data);
		}

		/// <summary>Reflection is used at run time here, so no ahead-of-time registration is needed.</summary>
		public static void SupportTypeForAOT<T>()
		{
		}
	}

	public sealed class DecodeException : Exception
	{
		public DecodeException(string message) : base(message) {}
	}
}
