using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace EDokument.Tools.Certifikaty {
	/// <summary>
	/// Pomocná třída k práci s certifikáty.
	/// </summary>
	public class CertificateHelper {
		/// <summary>
		/// Nahraje X509 certifikát ze souboru.
		/// </summary>
		/// <param name="filePath">Cesta k certifikátu.</param>
		/// <returns>X509 certifikát.</returns>
		public Certificate LoadCertificateFromFile(string filePath) {
			// A path that is empty or only whitespace raises ArgumentNullException, the same as
			// null.
			if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
				throw new ArgumentNullException("filePath");

			// FileShare.Read lets other readers open the file meanwhile; the file closes once its
			// bytes have been converted.
			using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				return LoadCertificateFromStream(fs);
			}
		}

		/// <summary>
		/// Nahraje certifikát z proudu.
		/// </summary>
		/// <param name="stream">Proud, ze kterého se má certifikát nahrát.</param>
		/// <returns>X509 certifikát.</returns>
		public Certificate LoadCertificateFromStream(Stream stream) {
			if (stream == null)
				throw new ArgumentNullException("stream");

			// The buffer is sized to the rest of the stream from its current position, so the stream must support Length and Position.
			byte[] buff = new byte[stream.Length - stream.Position];
			int read = 0, n;
			while (read < buff.Length && (n = stream.Read(buff, read, buff.Length - read)) > 0)
				read += n;
			if (read < buff.Length)
				Array.Resize(ref buff, read);
			return CertificateFromByteArray(buff);
		}

		/// <summary>
		/// Převede pole byte na certifikát.
		/// </summary>
		/// <param name="buffer">Pole byte představující certifikát.</param>
		/// <returns>Certifikát.</returns>
		public Certificate CertificateFromByteArray(byte[] buffer) {
			if (buffer == null)
				throw new ArgumentNullException("buffer");

			// X509Certificate2 throws CryptographicException when the bytes are not a readable
			// certificate.
			return new Certificate(new X509Certificate2(buffer));
		}

		/// <summary>
		/// Převede certifikát na bajty.
		/// </summary>
		/// <param name="certificate">Certifikát, který se má převést.</param>
		/// <returns>Pole bajtů představující certifikát.</returns>
		public byte[] CertificateToByteArray(Certificate certificate) {
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			// Exports only the public DER-encoded certificate, never a private key.
			return certificate.InnerCertificate.Export(X509ContentType.Cert);
		}

		/// <summary>
		/// Vloží certifikát do lokálního storage.
		/// </summary>
		/// <param name="certificate">Certifikát, který se má vložit do storage.</param>
		public void AddCertificateToPersonalStore(Certificate certificate) {
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			X509Store store = null;
			try {
				// Without a StoreName this opens the current user's personal store ("My").
				store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				store.Open(OpenFlags.ReadWrite);

				store.Add(certificate.InnerCertificate);
			} finally {
				if (store != null)
					store.Close();
			}
		}

		/// <summary>
		/// Odstraní certifikát z uloziště.
		/// </summary>
		/// <param name="certificateInfo">Certifikát, který se má odstranit z uloziště.</param>
		public void RemoveCertificateFromPersonalStore(ICertificateInfo certificateInfo) {
			if (certificateInfo == null)
				throw new ArgumentNullException("certificateInfo");

			X509Store store = null;
			try {
				store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				store.Open(OpenFlags.ReadWrite);

				Certificate cert;
				for (int i = 0; i < store.Certificates.Count; i++) {
					cert = new Certificate(store.Certificates[i]);

					// Only the first matching certificate is removed.
					if (cert.Equals(certificateInfo)) {
						store.Remove(cert.InnerCertificate);
						// Returning inside try still runs the finally, so the store is closed.
						return;
					}
				}
			} finally {
				if (store != null)
					store.Close();
			}
		}

		/// <summary>
		/// Načte certifikáty uložené v lokálním storage.
		/// </summary>
		/// <returns>Kolekce načtených certifikátů.</returns>
		public CertificateCollection LoadCertificatesFromPersonalStore() {
			CertificateCollection certCol = new CertificateCollection();
			X509Store store = null;
			try {
				store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				store.Open(OpenFlags.ReadOnly);

				// Every certificate in the store is wrapped with no filtering; an empty store
				// gives an empty collection.
				foreach (X509Certificate2 cert in store.Certificates)
					certCol.Add(new Certificate(cert));
			} finally {
				if (store != null)
					store.Close();
			}

			return certCol;
		}

		/// <summary>
		/// Vyhledá certifikát v úložišti (personal).
		/// </summary>
		/// <param name="certInfo">Informace o požadovaném certifikátu.</param>
		/// <returns>Hledaný certifikát, nebo null pokud nebyl nalezen.</returns>
		public Certificate FindCertificateWithinPersonalStore(ICertificateInfo certInfo) {
			Certificate resultCert = null;
			X509Store store = null;
			try {
				store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				// With no ReadOnly or ReadWrite flag the store opens read-only, and opening fails
				// if the store does not exist.
				store.Open(OpenFlags.OpenExistingOnly);

				foreach (var cert in store.Certificates) {
					// Plain string equality is case-sensitive, so Issuer and SerialNumber must
					// match the store's formatting exactly.
					if (cert.Issuer == certInfo.Issuer && cert.SerialNumber == certInfo.SerialNumber) {
						resultCert = new Certificate(cert);
						break;
					}
				}
			} finally {
				if (store != null)
					store.Close();
			}

			return resultCert;
		}


		/// <summary>
		/// Vytvoří instanci informací o certifikátu.
		/// </summary>
		/// <param name="issuer">Vydavatel certifikátu.</param>
		/// <param name="serialNumber">Sériove čislo certifikátu.</param>
		/// <returns>Instance objektu, obsahujícího informace o certifikátu.</returns>
		public CertificateInfo CreateCertificateInfo(string issuer, string serialNumber) {
			// The trimmed values are what gets stored, and whitespace-only input is rejected.
			if (issuer==null || (issuer = issuer.Trim())==string.Empty)
				throw new ArgumentNullException("issuer");

			if (serialNumber == null || (serialNumber = serialNumber.Trim())==string.Empty)
				throw new ArgumentNullException("serialNumber");

			return new CertificateInfo(issuer, serialNumber);
		}

		/// <summary>
		/// Vytvoří instanci informací o certifikátu s otiskem.
		/// </summary>
		public CertificateInfo CreateCertificateInfo(string issuer, string serialNumber, string thumbprint) {
			CertificateInfo certificateInfo = CreateCertificateInfo(issuer, serialNumber);
			certificateInfo.Thumbprint = thumbprint;
			return certificateInfo;
		}

		/// <summary>
		/// Vytvoří instanci typu Certificate z instance typu X509 certifikát.
		/// </summary>
		/// <param name="certificate">Instance typu X509 certifikát.</param>
		/// <returns>Instance typu Certificate.</returns>
		public Certificate CertificateFromX509Certificate(X509Certificate certificate) {
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			// Round-tripping through a public-only export gives a new, separate certificate
			// without any private key.
			byte[] buff = certificate.Export(X509ContentType.Cert);
			return CertificateFromByteArray(buff);
		}

		/// <summary>
		/// Najde v úložišti (personal) certifikát podle hashe.
		/// </summary>
		/// <param name="digest">Hash certifikátu.</param>
		/// <returns>Instance typu Certificate, nebo null pokud náhodou v úložišti nenajde certifikát, jehož hash má stejnou hodnotu.</returns>
		public Certificate FindCertificateInPersonalStoreByDigest(string digest) {
			if (digest == null || (digest = digest.Trim())==string.Empty)
				throw new ArgumentNullException("digest");

			Certificate resultCert = null;
			X509Store store = null;
			try {
				store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				store.Open(OpenFlags.ReadOnly);

				foreach (var cert in store.Certificates) {
					// Case is ignored, so a lowercase hex digest matches the uppercase hash
					// string; only outer whitespace is trimmed.
					if (string.Equals(cert.GetCertHashString(), digest, StringComparison.OrdinalIgnoreCase)) {
						resultCert = new Certificate(cert);
						break;
					}
				}
			} finally {
				if (store != null)
					store.Close();
			}

			return resultCert;
		}
	}
}
