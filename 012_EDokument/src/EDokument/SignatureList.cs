/*
 * Reads the signatures of a PDF through SignatureInfo.All, which verifies each one with iTextSharp
 * and collects its signer and time-stamp certificates. The result is either written as XML for the
 * host or used to show one certificate in a modal window. Signatures are numbered from 1 in the
 * order iTextSharp lists them. ViewCertificate and Last rely on that same numbering.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using EDokument.Tools;
using EDokument.UI;
using iTextSharp.text.pdf;

namespace EDokument
{
    /// <summary>
    /// Podpisy v PDF: seznam jako XML pro hostitele a zobrazení certifikátu podpisu nebo razítka.
    /// </summary>
    internal class SignatureList
    {
        /// <summary>
        /// Window handle, held as an int, that owns the certificate dialog; zero or negative means
        /// no owner.
        /// </summary>
        private int dlgOwnerHandle;

        internal SignatureList(int dlgOwnerHandle)
        {
            this.dlgOwnerHandle = dlgOwnerHandle;
        }

        /// <summary>
        /// Zapíše do resultXml seznam podpisů dokumentu (z pdfBytes, jinak ze souboru pdfFile):
        /// SignatureList/Signature s pořadím, jménem pole, datem, podepisujícím, platností a razítkem.
        /// </summary>
        internal void GetSignatureList(Stream resultXml, string pdfFile, byte[] pdfBytes)
        {
            // pdfBytes takes precedence. pdfFile is read only when pdfBytes is null, and otherwise
            // serves just for the file attribute.
            List<SignatureInfo> signatures = SignatureInfo.All(pdfBytes ?? File.ReadAllBytes(pdfFile));
            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF-8 without a byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(resultXml, settings))
            {
                writer.WriteStartElement("SignatureList");
                writer.WriteAttributeString("file", pdfFile ?? "");
                foreach (SignatureInfo sig in signatures)
                {
                    writer.WriteStartElement("Signature");
                    writer.WriteAttributeString("order", sig.Order.ToString());
                    writer.WriteAttributeString("name", sig.Name);
                    // The "s" format writes sortable yyyy-MM-ddTHH:mm:ss text without a zone.
                    writer.WriteAttributeString("signDate", sig.SignDate.ToString("s"));
                    writer.WriteAttributeString("valid", sig.Valid ? "1" : "0");
                    writer.WriteAttributeString("subject", sig.Signer.Subject);
                    writer.WriteAttributeString("issuer", sig.Signer.Issuer);
                    writer.WriteAttributeString("serialNumber", sig.Signer.SerialNumber);
                    // Signatures without a time stamp get empty timeStamp and tsa attributes
                    // rather than missing ones.
                    writer.WriteAttributeString("timeStamp", sig.TimeStamp == null ? "" : sig.TimeStamp.Value.ToString("s"));
                    writer.WriteAttributeString("tsa", sig.Tsa == null ? "" : sig.Tsa.Subject);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // XmlWriter leaves the stream open, so a seekable stream is rewound for the caller to
            // read the XML from the start.
            if (resultXml.CanSeek)
            {
                resultXml.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Zobrazí certifikát podpisu číslo orderPK (od 1); typeCert "TS" certifikát jeho časového razítka.
        /// </summary>
        internal void ViewCertificate(string filePDF, int orderPK, string typeCert)
        {
            List<SignatureInfo> signatures = SignatureInfo.All(File.ReadAllBytes(filePDF));
            // orderPK follows the 1-based Order numbering, so list index 0 is signature 1.
            if (orderPK < 1 || orderPK > signatures.Count)
            {
                throw new ArgumentException(string.Format("Dokument nemá podpis číslo {0}.", orderPK));
            }
            SignatureInfo sig = signatures[orderPK - 1];
            // "TS" in any letter case picks the time-stamp certificate; any other value, including
            // null, picks the signer.
            X509Certificate2 cert = string.Equals(typeCert, "TS", StringComparison.OrdinalIgnoreCase) ? sig.Tsa : sig.Signer;
            // Only Tsa can be null here, for a signature without a time stamp, which is why the
            // message says so.
            if (cert == null)
            {
                throw new ArgumentException(string.Format("Podpis číslo {0} nemá časové razítko.", orderPK));
            }
            UIHelper.ApplyVisualSettings();
            using (Form form = new EDokument.Tools.UI.Common.GraphicBaseFrm(UIHelper.FormScalingFactor))
            {
                form.Text = "Certifikát";
                form.ClientSize = new System.Drawing.Size(520, 300);
                Button btnClose = new Button() { Text = "Zavřít", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
                form.Controls.Add(new EDokument.Tools.UI.Certifikaty.CertificateViewer() { Dock = DockStyle.Fill, Detailed = true, Certificate = cert });
                form.Controls.Add(btnClose);
                form.CancelButton = btnClose;
                form.ShowDialog(UIHelper.WindowFromHandle(dlgOwnerHandle <= 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle)));
            }
        }
    }

    /// <summary>
    /// Jeden podpis dokumentu ověřený iTextSharp.
    /// </summary>
    internal class SignatureInfo
    {
        internal int Order;
        internal string Name;
        internal DateTime SignDate;
        internal bool Valid;
        internal X509Certificate2 Signer;
        internal DateTime? TimeStamp;
        internal X509Certificate2 Tsa;

        /// <summary>
        /// Opens the PDF from memory, verifies each signature field in turn and records its data;
        /// Valid is whatever PdfPkcs7.Verify reports.
        /// </summary>
        internal static List<SignatureInfo> All(byte[] pdf)
        {
            List<SignatureInfo> result = new List<SignatureInfo>();
            PdfReader reader = new PdfReader(pdf);
            AcroFields fields = reader.AcroFields;
            int order = 0;
            foreach (string name in fields.GetSignatureNames())
            {
                PdfPkcs7 pkcs7 = fields.VerifySignature(name);
                SignatureInfo sig = new SignatureInfo();
                sig.Order = ++order;
                sig.Name = name;
                sig.SignDate = pkcs7.SignDate;
                sig.Valid = pkcs7.Verify();
                sig.Signer = new X509Certificate2(pkcs7.SigningCertificate.GetEncoded());
                if (pkcs7.TimeStampToken != null)
                {
                    sig.TimeStamp = pkcs7.TimeStampDate;
                    // Keeps the token certificates that match the token's signer ID. When several
                    // match the last one wins, and when none match Tsa stays null even though
                    // TimeStamp is set.
                    foreach (Org.BouncyCastle.X509.X509Certificate tsaCert in pkcs7.TimeStampToken.GetCertificates().EnumerateMatches(pkcs7.TimeStampToken.SignerID))
                    {
                        sig.Tsa = new X509Certificate2(tsaCert.GetEncoded());
                    }
                }
                result.Add(sig);
            }
            reader.Close();
            return result;
        }

        /// <summary>
        /// Poslední podpis souboru; null bez podpisu.
        /// </summary>
        internal static SignatureInfo Last(string file)
        {
            // Parses the whole file and returns the signature with the highest Order; an unsigned
            // file gives null.
            List<SignatureInfo> all = All(File.ReadAllBytes(file));
            return all.Count == 0 ? null : all[all.Count - 1];
        }
    }
}
