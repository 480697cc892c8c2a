using System;

namespace EDokument.Tools.Certifikaty {
	/// <summary>
	/// Informace o certifikátu.
	/// </summary>
	public class CertificateInfo : ICertificateInfo {
		/// <summary>
		/// Vydavatel certifikátu.
		/// </summary>
		public string Issuer { get; set; }

		/// <summary>
		/// Sériové číslo certifikátu.
		/// </summary>
		public string SerialNumber { get; set; }

		/// <summary>
		/// Otisk certifikátu.
		/// </summary>
		public string Thumbprint { get; set; }

		/// <summary>
		/// Certifikát ještě nebyl zvolen.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool IsEmpty {
			get { return string.IsNullOrEmpty(Issuer) || string.IsNullOrEmpty(SerialNumber); }
		}

		/// <summary>
		/// Inicializuje novou instanci certifikátu.
		/// </summary>
		public CertificateInfo() {

		}

		/// <summary>
		/// Inicializuje novou instanci certifikátu.
		/// </summary>
		/// <param name="issuer">Vydavatel certifikátu.</param>
		/// <param name="serialNumber">Sériové číslo certifikátu.</param>
		public CertificateInfo(string issuer, string serialNumber) 
			: this() {
			// Only null or empty is rejected here; whitespace-only values pass, unlike
			// CreateCertificateInfo.
			if (string.IsNullOrEmpty(issuer))
				throw new ArgumentNullException("issuer");

			if (string.IsNullOrEmpty(serialNumber))
				throw new ArgumentNullException("serialNumber");

			Issuer = issuer;
			SerialNumber = serialNumber;
		}

		/// <summary>
		/// Inicializuje novou instanci certifikátu s otiskem.
		/// </summary>
		public CertificateInfo(string issuer, string serialNumber, string thumbprint)
			: this(issuer, serialNumber) {
			Thumbprint = thumbprint;
		}
	}
}
