namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Hashovaci algoritmus podpisu; poradi hodnot odpovida sile (porovnava se &gt;=).
	/// </summary>
	public enum DigestAlgorithm
	{
		SHA1,
		SHA256
	}
}
