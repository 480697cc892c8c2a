using System;

/// <summary>
/// Provides a set of static (shared) methods for encoding and decoding globally unique identifiers (<see cref="Guid"/>) to other
/// formats.
/// </summary>
public static class GuidEncoder
{
	/// <summary>
	/// Decodes a <see cref="Guid"/> from a string encoded using a modified base 64.
	/// </summary>
	/// <param name="encoded">The encoded string.</param>
	/// <returns>The resulting GUID.</returns>
	public static Guid Decode(string encoded)
	{
		// Reverses Encode: "_" and "-" go back to "/" and "+", and the two dropped "=" pad
		// characters are restored, so the 22 characters become 24 and decode to the 16 GUID bytes.
		encoded = encoded.Replace("_", "/");
		encoded = encoded.Replace("-", "+");
		var bytes = Convert.FromBase64String(encoded + "==");
		return new Guid(bytes);
	}

	/// <summary>
	/// Encodes the specified GUID using a modified base 64.
	/// </summary>
	/// <param name="guidText">The GUID to encode.</param>
	/// <returns>The Base 64 encoded string.</returns>
	public static string Encode(string guidText)
	{
		return Encode(new Guid(guidText));
	}

	/// <summary>
	/// Encodes the specified GUID using a modified base 64.
	/// </summary>
	/// <param name="guid">The GUID to encode.</param>
	/// <returns>The Base 64 encoded string.</returns>
	public static string Encode(Guid guid)
	{
		// 16 bytes encode to 24 base-64 characters ending in "=="; keeping the first 22 drops only
		// that padding, and the swapped characters keep the text URL- and header-safe.
		return Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-").Substring(0, 22);
	}
}
