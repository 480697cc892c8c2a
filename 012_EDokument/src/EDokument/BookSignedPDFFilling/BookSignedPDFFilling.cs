/*
 * Records signed PDFs, chain certificates and revocation lists in three database tables through
 * EDokumentSQL. It also reads the signed-document table back to fill in a host XML list. Column
 * lists come from the names of EDokumentSQL enums, so each value array must follow that enum's
 * member order exactly. SetCertRecord and SetCRLRecord scan the whole table and match on
 * thumbprint or file name before writing, which keeps one certificate row per thumbprint and lets
 * a newer list take an older one's key. SetPDFRecords joins the table to the XML by full path,
 * built from the stored folder and file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using EDokument.Configuration;
using EDokument.InputData;
using EDokument.SafePDF;
using EDokument.Tools;
using EDokument.UI;
using iTextSharp.text.pdf;

namespace EDokument.BookSignedPDFFilling
{
    /// <summary>
    /// Zápis podepsaných dokumentů, certifikátů a CRL do registru eparafa.pg a doplnění seznamu
    /// dokumentů hostitele o údaje podpisu.
    /// </summary>
    internal class BookSignedPDFFilling
    {
        private EDokumentSQL eDokumentSQL;
        private ConfigurationUser configurationUser;

        internal BookSignedPDFFilling(EDokumentSQL eDokumentSQL, ConfigurationUser configurationUser)
        {
            this.eDokumentSQL = eDokumentSQL;
            this.configurationUser = configurationUser;
        }

        /// <summary>
        /// Returns the column names in the enum's declaration order. Callers index rows by casting
        /// members of the same enum to int, so row positions line up with these names.
        /// </summary>
        private static string[] names<T>()
        {
            return Enum.GetNames(typeof(T));
        }

        /// <summary>
        /// Zapíše podepsaný dokument (xmlInputData.Output) pod guid; údaje podpisu z posledního podpisu v souboru.
        /// </summary>
        internal bool SetPDFRecord(XmlInputData xmlInputData, Guid guid)
        {
            // Only the last signature in the output file is used. An unsigned file yields null, so
            // nothing is written and the method returns false.
            SignatureInfo sig = SignatureInfo.Last(xmlInputData.Output);
            if (sig == null)
            {
                return false;
            }
            // Values must stay in EnumBookSignedPDF order. Without a timestamp authority the flag
            // is 0 and every timestamp column gets DBNull. With one, the flag is 1 and the last
            // column holds the authority certificate's issuer name (GetNameInfo with true).
            object[] values = new object[] {
                guid, UIHelper.IdDatabase, UIHelper.ProductName, UIHelper.IdAmbulance, xmlInputData.IdUser, xmlInputData.NameUser,
                xmlInputData.IdPac, xmlInputData.InsurancePac, xmlInputData.ForeNamePac, xmlInputData.SurNamePac, xmlInputData.DocType,
                xmlInputData.Create, Path.GetDirectoryName(xmlInputData.Output), Path.GetFileName(xmlInputData.Output),
                sig.SignDate, sig.Signer.Thumbprint, sig.Signer.GetNameInfo(X509NameType.SimpleName, false), sig.Signer.GetNameInfo(X509NameType.EmailName, false),
                sig.Signer.NotBefore, sig.Signer.NotAfter, sig.Tsa == null ? 0 : 1, sig.TimeStamp ?? (object)DBNull.Value,
                sig.Tsa == null ? DBNull.Value : (object)sig.Tsa.Thumbprint, sig.Tsa == null ? DBNull.Value : (object)sig.Tsa.GetNameInfo(X509NameType.SimpleName, false),
                sig.Tsa == null ? DBNull.Value : (object)sig.Tsa.GetNameInfo(X509NameType.EmailName, false),
                sig.Tsa == null ? DBNull.Value : (object)sig.Tsa.NotBefore, sig.Tsa == null ? DBNull.Value : (object)sig.Tsa.NotAfter,
                sig.Tsa == null ? DBNull.Value : (object)sig.Tsa.GetNameInfo(X509NameType.SimpleName, true) };
            string[] columns = names<EDokumentSQL.EnumBookSignedPDF>();
            // Checks the values against the column lengths, using the same columns and values
            // arrays, before SetRecord writes them.
            eDokumentSQL.CheckLengthColumn(EDokumentSQL.EnumTable.booksignedpdf.ToString(), columns, values);
            eDokumentSQL.SetRecord(EDokumentSQL.EnumTable.booksignedpdf.ToString(), columns, values);
            return true;
        }

        /// <summary>
        /// Zapíše certifikát řetězu (jednou podle otisku); vrátí jeho řádek s názvem souboru CRL vydavatele.
        /// </summary>
        internal CertDB SetCertRecord(byte[] rawData)
        {
            X509Certificate2 cert = new X509Certificate2(rawData);
            // The same bytes are also parsed with BouncyCastle because PdfPKCS7.GetCrlURL takes a
            // BouncyCastle certificate.
            Org.BouncyCastle.X509.X509Certificate bc = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(rawData);
            string[] crlUrls = PdfPKCS7.GetCrlURL(bc);
            CertDB certDB = new CertDB();
            certDB.Thumbprint = cert.Thumbprint;
            certDB.IssuerCN = cert.GetNameInfo(X509NameType.SimpleName, true);
            certDB.SubCN = cert.GetNameInfo(X509NameType.SimpleName, false);
            // Only the first distribution URL is kept, cut down to its last path segment. For
            // example, a URL whose path ends in ca.crl gives ca.crl, which is the name
            // SetCRLRecord matches later. A certificate with no URL gives null.
            certDB.CrlFileName = crlUrls == null || crlUrls.Length == 0 ? null : Path.GetFileName(new Uri(crlUrls[0]).AbsolutePath);
            string[] columns = names<EDokumentSQL.EnumCertificate>();
            // Scans the whole table and compares thumbprints ignoring case. On a hit, the existing
            // row's first column becomes the Guid and the method returns without writing.
            foreach (object[] row in eDokumentSQL.ReadTable(EDokumentSQL.EnumTable.certificate.ToString(), columns, new object[columns.Length]))
            {
                if (string.Equals(row[(int)EDokumentSQL.EnumCertificate.thumbprint] as string, cert.Thumbprint, StringComparison.OrdinalIgnoreCase))
                {
                    certDB.Guid = row[0].ToString();
                    return certDB;
                }
            }
            // A new key is made only when no row matched, so a certificate seen again in later
            // chains is inserted once.
            certDB.Guid = Guid.NewGuid().ToString();
            // Value order follows EnumCertificate, and the raw certificate bytes go in the last
            // column.
            eDokumentSQL.SetRecord(EDokumentSQL.EnumTable.certificate.ToString(), columns, new object[] {
                new Guid(certDB.Guid), UIHelper.IdDatabase, UIHelper.ProductName, UIHelper.IdAmbulance, cert.Thumbprint, certDB.IssuerCN,
                certDB.SubCN, cert.GetNameInfo(X509NameType.EmailName, false), certDB.CrlFileName, cert.NotBefore, cert.NotAfter, rawData });
            return certDB;
        }

        /// <summary>
        /// Zapíše seznam odvolaných certifikátů pod názvem souboru; novější vydání nahradí starší.
        /// </summary>
        internal void SetCRLRecord(Org.BouncyCastle.X509.X509Crl x509Crl, string fileName)
        {
            string[] columns = names<EDokumentSQL.EnumCRL>();
            object key = null;
            // Rows are matched by file name ignoring case. If a stored row's thisUpdate is at or
            // after the new list's, the method returns without writing. An older matching row's
            // key is kept so the write goes under it instead of under a new key. A stored value
            // that is not a DateTime counts as older.
            foreach (object[] row in eDokumentSQL.ReadTable(EDokumentSQL.EnumTable.crl.ToString(), columns, new object[columns.Length]))
            {
                if (fileName.Equals(row[(int)EDokumentSQL.EnumCRL.filename] as string, StringComparison.OrdinalIgnoreCase))
                {
                    if (row[(int)EDokumentSQL.EnumCRL.thisupdateutc] is DateTime && (DateTime)row[(int)EDokumentSQL.EnumCRL.thisupdateutc] >= x509Crl.ThisUpdate)
                    {
                        return;
                    }
                    key = row[0];
                }
            }
            // The key falls back to a new Guid when no row had this file name. The issuer CN is
            // the first CN of the issuer DN, or null if there is none.
            eDokumentSQL.SetRecord(EDokumentSQL.EnumTable.crl.ToString(), columns, new object[] {
                key ?? Guid.NewGuid(), UIHelper.IdDatabase, UIHelper.ProductName, UIHelper.IdAmbulance,
                x509Crl.IssuerDN.GetValueList(Org.BouncyCastle.Asn1.X509.X509Name.CN).FirstOrDefault(), fileName, x509Crl.ThisUpdate, x509Crl.NextUpdate, x509Crl.GetEncoded() });
        }

        /// <summary>
        /// Doplní řádky BookSignedPDF/DataArray/Data hostitele (element File s cestou k dokumentu)
        /// o údaje z registru: Signed, DateOfSignature, SubCnSig, IsTimeStamp, TimeStamp.
        /// S notSigned dostanou řádky mimo registr Signed 0. Vrátí počet nalezených řádků.
        /// </summary>
        internal int SetPDFRecords(XmlDocument document, bool notSigned)
        {
            string[] columns = names<EDokumentSQL.EnumBookSignedPDF>();
            // Builds a case-insensitive lookup keyed by folder combined with file name. Null parts
            // become empty strings because Path.Combine throws on null. When several rows share a
            // path, FirstOrDefault below takes the first one read.
            var register = eDokumentSQL.ReadTable(EDokumentSQL.EnumTable.booksignedpdf.ToString(), columns, new object[columns.Length])
                .ToLookup(row => Path.Combine(row[(int)EDokumentSQL.EnumBookSignedPDF.folderfile] as string ?? "", row[(int)EDokumentSQL.EnumBookSignedPDF.namefile] as string ?? ""), StringComparer.OrdinalIgnoreCase);
            int found = 0;
            foreach (XmlElement data in document.SelectNodes("/BookSignedPDF/DataArray/Data"))
            {
                XmlNode file = data.SelectSingleNode("File");
                // The File text is trimmed before lookup. A missing File element and an unknown
                // path both count as not signed.
                object[] row = file == null ? null : register[file.InnerText.Trim()].FirstOrDefault();
                if (row == null)
                {
                    // With notSigned false, unmatched Data elements are left untouched.
                    if (notSigned)
                    {
                        append(data, "Signed", "0");
                    }
                    continue;
                }
                found++;
                append(data, "Signed", "1");
                // {0:s} writes the sortable yyyy-MM-ddTHH:mm:ss form. A DBNull value, such as a
                // missing timestamp, formats to an empty string.
                append(data, "DateOfSignature", string.Format("{0:s}", row[(int)EDokumentSQL.EnumBookSignedPDF.dateofsignature]));
                append(data, "SubCnSig", string.Format("{0}", row[(int)EDokumentSQL.EnumBookSignedPDF.subcnsig]));
                append(data, "IsTimeStamp", string.Format("{0}", row[(int)EDokumentSQL.EnumBookSignedPDF.istimestamp]));
                append(data, "TimeStamp", string.Format("{0:s}", row[(int)EDokumentSQL.EnumBookSignedPDF.timestamp]));
            }
            return found;
        }

        /// <summary>
        /// Always appends at the end, so an existing element of the same name is not replaced.
        /// </summary>
        private static void append(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = value;
            parent.AppendChild(element);
        }
    }
}
