namespace EDokument.Tools.Certifikaty
{
	/// <summary>
	/// Identifikace certifikátu vydavatelem a sériovým číslem.
	/// </summary>
	public interface ICertificateInfo
	{
		string Issuer { get; }
		string SerialNumber { get; }
	}
}
