using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509.Extension;
using iTextSharp.text.pdf;

namespace EDokument.SafePDF
{
    /// <summary>
    /// PKCS#7 podpisu PDF (iTextSharp PdfPkcs7) s adresami CRL a OCSP z certifikátu.
    /// </summary>
    internal class PdfPKCS7 : PdfPkcs7
    {
        internal PdfPKCS7(Org.BouncyCastle.X509.X509Certificate[] certChain, object[] crlList, string hashAlgorithm)
            : base(null, certChain, crlList, hashAlgorithm, false)
        {
        }

        /// <summary>
        /// Adresy (URI) z distribučních bodů CRL certifikátu; null, když je certifikát nemá.
        /// </summary>
        internal static string[] GetCrlURL(Org.BouncyCastle.X509.X509Certificate certificate)
        {
            Asn1OctetString value = certificate.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (value == null)
            {
                return null;
            }
            List<string> urls = new List<string>();
            CrlDistPoint crlDistPoint = CrlDistPoint.GetInstance(X509ExtensionUtilities.FromExtensionValue(value));
            foreach (DistributionPoint point in crlDistPoint.GetDistributionPoints())
            {
                DistributionPointName name = point.DistributionPointName;
                if (name == null || name.Type != DistributionPointName.FullName)
                {
                    continue;
                }
                foreach (GeneralName generalName in GeneralNames.GetInstance(name.Name).GetNames())
                {
                    if (generalName.TagNo == GeneralName.UniformResourceIdentifier)
                    {
                        urls.Add(DerIA5String.GetInstance(generalName.Name).GetString());
                    }
                }
            }
            return urls.ToArray();
        }

        /// <summary>
        /// Adresa OCSP z přístupu k informacím autority; null, když ji certifikát nemá.
        /// </summary>
        internal static string GetOCSPURL(Org.BouncyCastle.X509.X509Certificate certificate)
        {
            return GetOcspurl(certificate);
        }
    }
}
