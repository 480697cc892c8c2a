using System;

using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.Certificates {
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
		/// Shoda vydavatele a sériového čísla bez ohledu na velikost písmen, jako Certificate.Equals.
		/// </summary>
		public override bool Equals(object obj) {
			ICertificateInfo ci = obj as ICertificateInfo;
			return ci != null
				&& string.Equals(Issuer, ci.Issuer, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(SerialNumber, ci.SerialNumber, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode() {
			return StringComparer.OrdinalIgnoreCase.GetHashCode(Issuer ?? string.Empty)
				^ StringComparer.OrdinalIgnoreCase.GetHashCode(SerialNumber ?? string.Empty);
		}
	}
}
