namespace valvivex.eRecept
{
	/// <summary>
	/// Implementace datové třídy pro uložení informací o soukromém klíči a certifikátu
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class CertificateInfo : ICertificateInfo
	{

		private string issuer = null;
		/// <summary>
		/// Informace o vydavateli certifikátu
		/// </summary>
		public string Issuer
		{
			get { return issuer; }
			set { issuer = value; }
		}

		private string serialNumber = null;
		/// <summary>
		/// Informace o sériovém čísle certifikátu
		/// </summary>
		public string SerialNumber
		{
			get { return serialNumber; }
			set { serialNumber = value; }
		}

		private string hashString = null;
		/// <summary>
		/// Otisk certifikátu
		/// </summary>
		public string HashString
		{
			get { return hashString; }
			// Spaces are removed so a thumbprint copied in grouped form, e.g. "AB CD", is stored
			// as "ABCD"; assigning null throws.
			set { hashString = value.Replace(" ", string.Empty); }
		}

		private string pin = null;
		/// <summary>
		/// Pin k certifikátu nacházejícím se na zadaném kryptografickém zařízení 
		/// </summary>
		public string Pin
		{
			get { return pin; }
			set { pin = value; }
		}
	}
}
