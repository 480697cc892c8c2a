/*
 * Records a certificate's subject, issuer, serial number, thumbprint and expiry so it can be
 * stored and found again in the current user's personal store. FromCertificate copies these fields
 * from a live certificate. FindCertificate opens the store read-only, scans it for a match, and
 * closes it in the finally block however the scan ends.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace ECommunicationServer.Certificates
{
	/// <summary>
	/// Odkaz na certifikát v úložišti CurrentUser\My (vydavatel a sériové číslo), jímž se klient prokazuje službám B2B.
	/// </summary>
	[Serializable]
	public class CertificateDescriptor
	{
		public string Subject { get; set; }
		public string Issuer { get; set; }
		public string SerialNumber { get; set; }
		public string Thumbprint { get; set; }
		public DateTime ValidTo { get; set; }

		public static CertificateDescriptor FromCertificate(X509Certificate2 cert)
		{
			return new CertificateDescriptor { Subject = cert.Subject, Issuer = cert.Issuer, SerialNumber = cert.SerialNumber, Thumbprint = cert.Thumbprint, ValidTo = cert.NotAfter };
		}

		/// <summary>
		/// Najde certifikát v CurrentUser\My; null, není-li tam.
		/// </summary>
		public X509Certificate2 FindCertificate()
		{
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);
			try
			{
				foreach (X509Certificate2 cert in store.Certificates)
				{
					// A non-empty thumbprint match wins. Otherwise the serial number
					// (case-insensitive) and the issuer must both match, so a descriptor with an
					// empty thumbprint can still be found.
					if ((!String.IsNullOrEmpty(Thumbprint) && String.Equals(cert.Thumbprint, Thumbprint, StringComparison.OrdinalIgnoreCase))
						|| (String.Equals(cert.SerialNumber, SerialNumber, StringComparison.OrdinalIgnoreCase) && cert.Issuer == Issuer))
					{
						return cert;
					}
				}
				return null;
			}
			finally
			{
				store.Close();
			}
		}

		public override string ToString()
		{
			return Subject;
		}
	}
}
