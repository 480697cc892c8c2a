namespace valvivex.eRecept
{
	/// <summary>
	/// Typ úložiště (Uzivatel/ServerID) s adresou serveru z initializeDoc a otiskem SSL certifikátu.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ServerID
	{
		public readonly SuklServerType ID;
		public readonly string ServerName;
		public readonly string ServerPort;
		public readonly string CertificateThumbPrint;

		public ServerID(int id, IServerIDInitializeDoc initializeXml, string certificateThumbPrint)
		{
			ID = (SuklServerType)id;
			ServerName = initializeXml?.ServerName;
			ServerPort = initializeXml?.ServerPort;
			CertificateThumbPrint = certificateThumbPrint;
		}
	}
}
