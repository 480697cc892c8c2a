/*
 * Encodes bytes as Base32 text, in either the standard alphabet or the order-preserving hex
 * alphabet, through one shared bit-buffer encoder.
 */
using System;
using System.Text;

namespace ECommunication.Protocols
{
	/// <summary>
	/// Kodovani Base32 podle RFC 4648: zakladni abeceda a abeceda "base32hex" (zachovava poradi), s doplnenim '='.
	/// </summary>
	internal static class Base32
	{
		private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
		private const string HexAlphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUV";

		public static string ToBase32String(byte[] data)
		{
			return Encode(data, Alphabet);
		}

		public static string ToBase32HexString(byte[] data)
		{
			return Encode(data, HexAlphabet);
		}

		private static string Encode(byte[] data, string alphabet)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			// Each 5 bytes give 8 characters, so the capacity is the byte count rounded up to
			// whole groups of 8 characters.
			StringBuilder sb = new StringBuilder((data.Length + 4) / 5 * 8);
			int buffer = 0, bits = 0;
			foreach (byte b in data)
			{
				buffer = (buffer << 8) | b;
				bits += 8;
				while (bits >= 5)
				{
					bits -= 5;
					sb.Append(alphabet[(buffer >> bits) & 31]);
				}
			}
			// For the single byte 0x66 the loop emits 12 ('M') and keeps three bits; shifted left
			// by two they give 24 ('Y'), and padding makes "MY======".
			if (bits > 0)
				sb.Append(alphabet[(buffer << (5 - bits)) & 31]);
			while (sb.Length % 8 != 0)
				sb.Append('=');
			return sb.ToString();
		}
	}
}
