namespace Arkus.Collections
{
	/// <summary>
	/// Compares arrays item by item.
	/// </summary>
	public static class ArrayComparer
	{
		/// <summary>
		/// True when both are null, or both hold the same bytes.
		/// </summary>
		public static bool ByteArraysAreEqual(byte[] a, byte[] b)
		{
			if (a == null || b == null)
				return a == b;
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}
	}
}
