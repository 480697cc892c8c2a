/*
 * Static helpers for CSSZ message exchange: packing and unpacking payloads, signing, and checking
 * response signatures. Outgoing bytes can be gzip-compressed with Compress, then CMS-enveloped for
 * one or more recipient certificates with Encrypt. SignNativeHash produces a signature through a
 * registered COM object. Incoming responses run the reverse chain in ExtractZpracovaniProtokol:
 * base64 decode, then Decrypt, then Decompress. ValidateCSSZResponseSignature recomputes the
 * digest of the CSSZ envelope and compares it with the digest carried inside a CMS signature.
 * GovTalkSelectString and ExtractZpracovaniProtokol both bind the prefixes g and c to the GovTalk
 * and CSSZ envelope namespaces.
 */
namespace valvivex.eneschopenka
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Funkce pro CSSZ.
    /// </summary>
    /// <exclude/>
    public class CsszToolbox
    {
        /// <summary>
        /// Copies until Read returns 0, writing only the bytes actually read in each pass. It then
        /// flushes the destination and leaves both streams open for the caller to dispose.
        /// </summary>
        public static void Copy(Stream source, Stream destination, byte[] buffer)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (destination == null)
                throw new ArgumentNullException("destination");
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            // A buffer shorter than 128 bytes is rejected before any data is read.
            if (buffer.Length < 128)
                throw new ArgumentException("Buffer is too small", "buffer");

            bool copying = true;

            while (copying)
            {
                int bytesRead = source.Read(buffer, 0, buffer.Length);

                if (bytesRead > 0)
                {
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    destination.Flush();
                    copying = false;
                }
            }
        }

        /// <summary>
        /// Returns true only when the CMS signature checks out and its content matches the
        /// canonical digest of the Message element. An unsupported digest algorithm returns false
        /// before any CMS work is done.
        /// </summary>
        public static bool ValidateCSSZResponseSignature(string content)
        {
            bool ok = true;
            XmlDocument responseDoc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities that the
            // response refers to.
            responseDoc.XmlResolver = null;
            responseDoc.LoadXml(content);

            XmlNode envelopeNode = responseDoc.SelectSingleNode("//*[local-name()='Message' and namespace-uri()='http://www.cssz.cz/XMLSchema/envelope']");
            string signAlgorithm = "";

            // The DigestMethod Algorithm attribute decides which hash is used later; any other URI
            // leaves the digest null.
            signAlgorithm = responseDoc.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Header']/*[local-name()='Signature']/*[local-name()='DigestMethod']").Attributes["Algorithm"].Value;

            XmlNode signatureValueNode = responseDoc.SelectSingleNode("//*[local-name()='Message' and namespace-uri()='http://www.cssz.cz/XMLSchema/envelope']/*[local-name()='Header']/*[local-name()='Signature']/*[local-name()='SignatureValue']");
            // Line breaks and tabs inside the base64 text are removed so that
            // Convert.FromBase64String gets a continuous string.
            string signatureValue = signatureValueNode.InnerText.Replace("\n", "").Replace("\r", "").Replace("\t", "");
            // The signature value must be emptied before the envelope is copied, because the
            // digest is computed over the Message element with an empty SignatureValue.
            // envelopeNode belongs to the same document, so its OuterXml reflects this change.
            signatureValueNode.InnerText = "";

            XmlDocument doc2 = new XmlDocument();
            // The Message element is reparsed as its own document so that the C14N transform
            // canonicalizes only the envelope, not the surrounding GovTalk wrapper.
            doc2.LoadXml(envelopeNode.OuterXml);

            XmlDsigC14NTransform c14TransformForDigest = new XmlDsigC14NTransform();
            c14TransformForDigest.LoadInput(doc2);

            byte[] digestValue = null;

            if (signAlgorithm == "http://www.w3.org/2000/09/xmldsig#sha1")
                digestValue = c14TransformForDigest.GetDigestedOutput(new SHA1Managed());
            else if (signAlgorithm == "http://www.w3.org/2001/04/xmlenc#sha256")
                digestValue = c14TransformForDigest.GetDigestedOutput(new SHA256Managed());

            if (digestValue == null)
                return false;

            byte[] signdoc = Convert.FromBase64String(signatureValue);
            System.Security.Cryptography.Pkcs.SignedCms signedCms = new System.Security.Cryptography.Pkcs.SignedCms();
            // The signature value is a PKCS#7/CMS SignedData blob whose embedded content is the
            // signed digest.
            signedCms.Decode(signdoc);

            try
            {
                // Passing false makes CheckSignature validate the signer certificate chain as well
                // as the signature. A failure only clears the flag, so the digest comparison below
                // still runs.
                signedCms.CheckSignature(false);
            }
            catch
            {
                ok = false;
            }
            byte[] cmsDigestValue = signedCms.ContentInfo.Content;

            // The bytes are compared one by one across the length of the computed digest, and a
            // single mismatch makes the result false.
            for (int i = 0; i < digestValue.Length; i++)
            {
                if (digestValue[i] != cmsDigestValue[i])
                {
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// Decodes a CMS EnvelopedData blob and returns its decrypted content.
        /// CryptoTool.CreateDecryptStore chooses a recipient and certificates; when it yields no
        /// recipient, the parameterless EnvelopedCms.Decrypt searches the standard certificate
        /// stores itself.
        /// </summary>
        public static byte[] Decrypt(ref byte[] data)
        {
            EnvelopedCms envelopedCms = new EnvelopedCms();
            envelopedCms.Decode(data);
            try
            {
                X509Certificate2Collection certificateCollection;
                RecipientInfo recipientInfo;
                CryptoTool.CreateDecryptStore(envelopedCms.RecipientInfos, out certificateCollection, out recipientInfo);

                if (recipientInfo != null)
                    envelopedCms.Decrypt(recipientInfo, certificateCollection);
                else
                    envelopedCms.Decrypt();

                return envelopedCms.ContentInfo.Content;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inflates gzip data in 2048-byte chunks. An empty result comes back as null instead of an
        /// empty array, so callers must check for null.
        /// </summary>
        public static byte[] Decompress(ref byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            using (GZipStream stream = new GZipStream(ms, CompressionMode.Decompress))
            using (MemoryStream ms2 = new MemoryStream())
            {
                int size = 2048;
                byte[] buffer = new byte[size];
                int read = stream.Read(buffer, 0, size);
                while (read > 0)
                {
                    ms2.Write(buffer, 0, read);
                    read = stream.Read(buffer, 0, size);
                }
                if (ms2.Length > 0)
                    return ms2.ToArray();
                else
                    return null;
            }
        }

        /// <summary>
        /// Envelopes the content so that every certificate in recipients can decrypt it. The trace
        /// call reads recipients[0], so the array must hold at least one certificate.
        /// </summary>
        public static byte[] Encrypt(ref byte[] content, ref X509Certificate2[] recipients)
        {
            TraceHelper.WriteLine(null, "+", "static CsszToolBoox.Encrypt", recipients[0].Subject);

            ContentInfo contentInfo = new ContentInfo(content);
            EnvelopedCms envelopedCms = new EnvelopedCms(contentInfo);

            CmsRecipientCollection cmsRecipientCollection = new CmsRecipientCollection();
            foreach (X509Certificate2 certificate in recipients)
            {
                cmsRecipientCollection.Add(new CmsRecipient(certificate));
            }

            envelopedCms.Encrypt(cmsRecipientCollection);
            // Encode returns the DER-encoded EnvelopedData, the form that Decrypt accepts.
            return envelopedCms.Encode();
        }

        public static byte[] Compress(byte[] content)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                using (GZipStream tinyStream = new GZipStream(outStream, CompressionMode.Compress))
                {
                    tinyStream.Write(content, 0, content.Length);
                    // Closing the gzip stream writes its final block and trailer into outStream,
                    // and ToArray still works on the closed MemoryStream.
                    tinyStream.Close();
                }

                return outStream.ToArray();
            }
        }

        /// <summary>
        /// Signs through the COM class registered under the ProgID dialogtools.Tools.1, called by
        /// late binding because no interop type is referenced. It throws NotImplementedException
        /// when that ProgID is not registered.
        /// </summary>
        public static byte[] SignNativeHash(byte[] data, string hash, string hashAlgo)
        {
            TraceHelper.WriteLine(null, "+", "stat CsszToolbox.SignNativeHash");

            TraceHelper.WriteLine(null, "", "stat CsszToolbox.SignNativeHash", "loading tlb");
            Type nativeComType = Type.GetTypeFromProgID("dialogtools.Tools.1");
            if (nativeComType == null)
            {
                TraceHelper.WriteLine(null, "", "stat CsszToolbox.SignNativeHash", "error: tlb not found");
                throw new System.NotImplementedException("Nenalezen COM objekt dialogtools.Tools.1");
            }

            TraceHelper.WriteLine(null, "", "stat CsszToolbox.SignNativeHash", "creating com object");
            object nativeCom = Activator.CreateInstance(nativeComType);
            Guid classGuid;
            classGuid = nativeComType.GUID;

            string logFile = "";
            // When the ComCsszMessageBuilder listener writes to a file, the native component gets
            // a log path next to it; for example, trace.log becomes trace.native.log. Otherwise it
            // gets an empty string.
            TextWriterTraceListener txt = Trace.Listeners["ComCsszMessageBuilder"] as TextWriterTraceListener;
            if (txt != null)
            {
                StreamWriter f = txt.Writer as StreamWriter;
                if (f != null)
                    logFile = Path.ChangeExtension((f.BaseStream as FileStream).Name, ".native.log");
            }

            TraceHelper.WriteLine(null, "", "stat CsszToolbox.SignNativeHash", "SignSha2Hash(data, hash, logFile)");
            // Arguments are matched by position: data, hash, logFile, hashAlgo.
            object[] parameters = new object[] {
                data,
                hash,
                logFile,
                hashAlgo
            };

            TraceHelper.WriteLine(null, "", "stat CsszToolbox.SignNativeHash", "invoking SignSha2Hash");
            object result;
#pragma warning disable RECS0029 // Warns about property or indexer setters and event adders or removers that do not use the value parameter
            result = nativeComType.InvokeMember("SignHash", System.Reflection.BindingFlags.GetProperty, null, nativeCom, parameters);
#pragma warning restore RECS0029 // Warns about property or indexer setters and event adders or removers that do not use the value parameter

            TraceHelper.WriteLine(null, "", "stat CsszToolbox.SignNativeHash", "converting result");
            // The COM result must be a byte array, otherwise the cast throws InvalidCastException.
            byte[] d = (byte[])result;

            TraceHelper.WriteLine(null, "-", "stat CsszToolbox.SignNativeHash");
            return d;
        }

        public static void ExceptionToXml(string elementName, Exception exception, XmlWriter w)
        {
            // Exception.ToString includes the type, the message, inner exceptions and the stack
            // trace, so the element carries the full diagnostic text.
            w.WriteElementString(elementName, exception.ToString());
        }

        public static void ByteArrayToXml(XmlWriter w, string elementName, byte[] data)
        {
            // Null data writes no element at all, so readers must treat a missing element as null.
            if (data != null)
            {
                w.WriteStartElement(elementName);
                // The dt attribute in the datatypes namespace marks the element text as
                // base64-encoded binary.
                w.WriteAttributeString("dt", "urn:schemas-microsoft-com:datatypes", "bin.base64");
                w.WriteString(Convert.ToBase64String(data));
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// A node with no OwnerDocument is the XmlDocument itself; its NameTable is needed for the
        /// namespace manager. The xpath must use the g and c prefixes.
        /// </summary>
        public static string GovTalkSelectString(XmlNode node, string xpath)
        {
            XmlDocument doc;
            if(node.OwnerDocument == null)
            {
                doc = (XmlDocument)node;
            }
            else
            {
                doc = node.OwnerDocument;
            }

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("g", "http://www.govtalk.gov.uk/CM/envelope");
            ns.AddNamespace("c", "http://www.cssz.cz/XMLSchema/envelope");

            var n = node.SelectSingleNode(xpath, ns);
            // Value is null for element nodes, so the xpath should select an attribute or text()
            // node to get a string back.
            return n == null ? null : n.Value;
        }

        /// <summary>
        /// Returns null both for null input and for bytes that fail to parse as XML, because parse
        /// errors are swallowed.
        /// </summary>
        public static XmlDocument ConvertByteArrayToXmlDocument(byte[] zpracovaniProtokol)
        {
            XmlDocument b = null;
            if (zpracovaniProtokol != null)
            {
                try
                {
                    XmlDocument d = new XmlDocument();
                    d.XmlResolver = null; 
                    using (MemoryStream m = new MemoryStream(zpracovaniProtokol))
                    {
                        d.Load(m);
                    }
                    b = d;
                }
                catch
                {
                    // do nothing
                }
            }
            return b;
        }

        /// <summary>
        /// Returns the processing protocol carried in a response. The path is GovTalk Body, then
        /// CSSZ Message, Body, ProcessingResponse and Data. Its text is base64-decoded, decrypted
        /// and gunzipped, and a missing Data element gives null.
        /// </summary>
        public static byte[] ExtractZpracovaniProtokol(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("g", "http://www.govtalk.gov.uk/CM/envelope");
            ns.AddNamespace("c", "http://www.cssz.cz/XMLSchema/envelope");

            XmlElement data = (XmlElement)doc.SelectSingleNode("/g:GovTalkMessage/g:Body/c:Message/c:Body/c:ProcessingResponse/c:Data", ns);

            if (data != null)
            {
                // Trace.Assert only reports an unexpected contentEncoding or compression value;
                // execution continues regardless.
                Trace.Assert("base64" == data.GetAttribute("contentEncoding"), String.Format("Unsopported contentEncoding: {0}", data.GetAttribute("contentEncoding")));
                byte[] dpd = Convert.FromBase64String(data.InnerText);

                byte[] pp = CsszToolbox.Decrypt(ref dpd);

                Trace.Assert("gzip" == data.GetAttribute("compression"), String.Format("Unsopported compression: {0}", data.GetAttribute("compression")));
                return Decompress(ref pp);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the certificate by thumbprint in the current user's personal store. validOnly
        /// is true, so certificates that fail validation are excluded, and indexing the first match
        /// throws when nothing qualifies.
        /// </summary>
        public static X509Certificate2 FindSignCertificate(string signCertHash)
        {
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly); var cert = store.Certificates.Find(X509FindType.FindByThumbprint, signCertHash, true)[0];
            Trace.WriteLine(cert.Subject);
            Trace.WriteLine(cert.Issuer);
            return cert;
        }
    }
}
