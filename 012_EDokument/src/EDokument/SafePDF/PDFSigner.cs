/*
 * Signs a PDF in two passes. First iTextSharp lays out the signed copy with a fixed-size hole for
 * the signature. The bytes around the hole are then hashed, and the hash, signing time and OCSP
 * response are RSA-signed outside iTextSharp. The resulting PKCS#7 is padded to the reserved size
 * and written into the hole. The constructor only stores its inputs and Sign does all the work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using EDokument.InputData;
using EDokument.Tools;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace EDokument.SafePDF
{
    /// <summary>
    /// Podepíše PDF (xmlInputData.Input do xmlInputData.Output) certifikátem z CertText: oddělený
    /// PKCS#7 s časovým razítkem (Tsc), odpovědí OCSP a volitelně seznamy CRL.
    /// </summary>
    internal class PDFSigner
    {
        /// <summary>
        /// This is the reserved signature size in bytes; written as hex, it takes twice as many
        /// characters.
        /// </summary>
        private const int ContentEstimated = 30000;

        private XmlInputData xmlInputData;
        private CertText certText;
        private bool crl;

        internal PDFSigner(XmlInputData xmlInputData, CertText certText, bool crl)
        {
            this.xmlInputData = xmlInputData;
            this.certText = certText;
            this.crl = crl;
        }

        internal void Sign(PDFSignatureAP sigProp)
        {
            TraceHelper.WriteLine(this, "+", "Sign", xmlInputData.Input + "|" + xmlInputData.Output);
            string hashAlgorithm = certText.SignatureAlgorithm;
            // This is null when crl is false, so no CRLs are added to either the appearance or the
            // PKCS#7.
            object[] crls = crl ? certText.CRLs.Select(c => (object)c.X509Crl).ToArray() : null;

            PdfReader reader = new PdfReader(xmlInputData.Input);
            using (FileStream output = new FileStream(xmlInputData.Output, FileMode.Create, FileAccess.ReadWrite))
            {
                // '\0' keeps the source PDF version and the null temp file keeps the work in
                // memory. The last argument appends an incremental revision, which leaves earlier
                // signatures intact, unless DisableMulti is set.
                PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, !sigProp.DisableMulti);
                PdfSignatureAppearance sap = stamper.SignatureAppearance;
                // This single timestamp feeds the crypto dictionary, the signed attributes and the
                // final PKCS#7, so all three agree.
                sap.SignDate = DateTime.Now;
                sap.SetCrypto(null, certText.Chain, crls, null);
                sap.Reason = sigProp.SigReason;
                sap.Contact = sigProp.SigContact;
                sap.Location = sigProp.SigLocation;
                sap.CertificationLevel = sigProp.CertLevel;
                if (sigProp.Visible)
                {
                    // Rectangle takes corners, so X 50, Y 50, W 200, H 60 gives (50,50)-(250,110)
                    // on page Page.
                    sap.SetVisibleSignature(new Rectangle(sigProp.SigX, sigProp.SigY, sigProp.SigX + sigProp.SigW, sigProp.SigY + sigProp.SigH), sigProp.Page, null);
                }

                PdfSignature dic = new PdfSignature(PdfName.AdobePpklite, PdfName.AdbePkcs7Detached);
                dic.Date = new PdfDate(sap.SignDate);
                // The name is taken from the CN of the first certificate in the chain.
                dic.Name = PdfPkcs7.GetSubjectFields(certText.Chain[0]).GetField("CN");
                if (!string.IsNullOrEmpty(sap.Reason)) dic.Reason = sap.Reason;
                if (!string.IsNullOrEmpty(sap.Location)) dic.Location = sap.Location;
                if (!string.IsNullOrEmpty(sap.Contact)) dic.Contact = sap.Contact;
                sap.CryptoDictionary = dic;

                System.util.NullValueDictionary<PdfName, int> exclusion = new System.util.NullValueDictionary<PdfName, int>();
                // 30000 bytes written as hex, plus the two angle brackets of a PDF hex string,
                // gives 60002 characters.
                exclusion[PdfName.Contents] = ContentEstimated * 2 + 2;
                sap.PreClose(exclusion);

                // After PreClose the file layout is fixed, and RangeStream yields every byte
                // except the reserved Contents, which is exactly what gets hashed.
                IDigest digest = DigestUtilities.GetDigest(hashAlgorithm);
                byte[] buffer = new byte[8192];
                Stream range = sap.RangeStream;
                int n;
                while ((n = range.Read(buffer, 0, buffer.Length)) > 0)
                {
                    digest.BlockUpdate(buffer, 0, n);
                }
                byte[] hash = new byte[digest.GetDigestSize()];
                digest.DoFinal(hash, 0);

                PdfPKCS7 sgn = new PdfPKCS7(certText.Chain, crls, hashAlgorithm);
                byte[] ocsp = certText.Ocsp;
                // Only these attribute bytes are signed. GetEncodedPkcs7 rebuilds them from hash,
                // date and OCSP, so it must be given the same three values as here.
                byte[] authenticated = PdfPkcs7.GetAuthenticatedAttributeBytes(hash, sap.SignDate, ocsp);
                sgn.SetExternalDigest(signRsa(authenticated, hashAlgorithm), null, "RSA");
                byte[] encoded = sgn.GetEncodedPkcs7(hash, sap.SignDate, certText.Tsc, ocsp);
                // Output larger than this cannot fit the hole laid out in PreClose.
                if (encoded.Length > ContentEstimated)
                {
                    throw new ApplicationException("Podpis je větší než místo pro něj vyhrazené.");
                }
                // Zero padding up to exactly ContentEstimated gives the hex string the length
                // reserved in PreClose, which Close requires.
                byte[] padded = new byte[ContentEstimated];
                Array.Copy(encoded, padded, encoded.Length);
                PdfDictionary contents = new PdfDictionary();
                contents.Put(PdfName.Contents, new PdfString(padded).SetHexWriting(true));
                sap.Close(contents);
            }
            TraceHelper.WriteLine(this, "-", "Sign");
        }

        /// <summary>
        /// Podpis RSA klíčem z úložiště PKCS#12 (Akp) nebo z poskytovatele certifikátu (Provider).
        /// </summary>
        private byte[] signRsa(byte[] data, string hashAlgorithm)
        {
            // When Akp is set, BouncyCastle signs under a name like "SHA256withRSA". Otherwise
            // certText.Provider signs, given the bare name when CryptoConfig knows no OID for it
            // and a HashAlgorithm created from that name when it does.
            if (certText.Akp != null)
            {
                ISigner signer = SignerUtilities.GetSigner(hashAlgorithm + "withRSA");
                signer.Init(true, certText.Akp);
                signer.BlockUpdate(data, 0, data.Length);
                return signer.GenerateSignature();
            }
            return certText.Provider.SignData(data, CryptoConfig.MapNameToOID(hashAlgorithm) == null ? (object)hashAlgorithm : HashAlgorithm.Create(hashAlgorithm));
        }
    }
}
