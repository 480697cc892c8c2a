using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Oddelene podpisy CMS (PKCS#7) prenasene v Base64.
	/// </summary>
	public static class CryptoHelper
	{
		/// <summary>
		/// Umi system hash SHA-256 (podpis SHA-2)?
		/// </summary>
		public static bool CurrentOsSupportsSha2()
		{
			return CryptoConfig.CreateFromName("SHA256") != null;
		}

		/// <summary>
		/// Podpis z textu Base64 (mezery a konce radku se preskoci).
		/// </summary>
		public static byte[] DecodeSignature(string signature)
		{
			if (string.IsNullOrEmpty(signature))
				throw new ArgumentNullException("signature");
			return Convert.FromBase64String(signature.Trim());
		}

		/// <summary>
		/// Oddeleny podpis CMS dat certifikatem s privatnim klicem; vraci zakodovany podpis.
		/// </summary>
		public static byte[] SignDetached(byte[] data, X509Certificate2 certificate, Oid digestAlgorithm)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			SignedCms cms = new SignedCms(new ContentInfo(data), true);
			CmsSigner signer = new CmsSigner(certificate) { IncludeOption = X509IncludeOption.EndCertOnly };
			if (digestAlgorithm != null)
				signer.DigestAlgorithm = digestAlgorithm;
			cms.ComputeSignature(signer, true);
			return cms.Encode();
		}

		/// <summary>
		/// Overi oddeleny podpis dat; podepsat musel zadany certifikat. Bez verifySignatureOnly se overi
		/// i platnost certifikatu. Neplatny podpis vyhodi CryptographicException.
		/// </summary>
		public static void VerifyDetachedSignature(byte[] data, byte[] signature, X509Certificate2 certificate, bool verifySignatureOnly)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (signature == null)
				throw new ArgumentNullException("signature");
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			SignedCms cms = new SignedCms(new ContentInfo(data), true);
			cms.Decode(signature);
			if (cms.SignerInfos.Count == 0)
				throw new CryptographicException("The signature has no signer.");
			foreach (SignerInfo si in cms.SignerInfos)
			{
				if (si.Certificate != null && si.Certificate.Thumbprint != certificate.Thumbprint)
					throw new CryptographicException("The signature was not made by the expected certificate.");
			}
			cms.CheckSignature(new X509Certificate2Collection(certificate), verifySignatureOnly);
		}
	}
}
