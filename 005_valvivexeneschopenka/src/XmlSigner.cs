/*
 * Signs an XML document with the user's certificate as an enveloped XML-DSig signature carrying
 * XAdES signed properties. SignXml gets the certificate through CertStoreHelper and checks that it
 * exists, has a private key and has not expired. It then finds the element to sign and loads an
 * RSA key. AddXAdESProperties builds the qualifying properties and their reference, and they must
 * be added before ComputeSignature so their digest is signed. On the failures handled here, the
 * document is left unsigned: the user is warned, or in some modes an exception is thrown. The
 * resulting Signature element is appended inside the signed element.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using valvivex.eneschopenka.logger;
using valvivex.eNeschopenka.UI.Forms;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class XmlSigner
    {
        /// <summary>
        /// This API enumerates the installed CSPs on a system one at a 
        /// time. Repeatedly calling this API allows all installed 
        /// providers to be enumerated. 
        /// </summary>
        /// <param name="dwIndex">Value that specifies which index to the next provider in an enumeration of providers.</param>
        /// <param name="pdwReserved">Reserved. Must be set to NULL.</param>
        /// <param name="dwFlags">Reserved for future use and must be zero.</param>
        /// <param name="pdwProvType">Receives the type of the enumerated CSP.</param>
        /// <param name="pszProvName">
        /// A pointer to a string of Unicode characters 
        /// variable receives the name of the given CSP. This is a 
        /// Unicode string on Windows NT and is always a sequence of ACSII 
        /// characters on Windows 95.
        /// </param>
        /// <param name="pcbProvName">
        /// A pointer to a DWORD variable that contains the 
        /// size, in bytes, of the pszProvName string.
        /// </param>
        /// <returns></returns>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool CryptEnumProviders
        (
            [MarshalAs(UnmanagedType.U4)] int dwIndex,
            [MarshalAs(UnmanagedType.U4)] int pdwReserved,
            [MarshalAs(UnmanagedType.U4)] int dwFlags,
            [MarshalAs(UnmanagedType.U4)] ref int pdwProvType,
            StringBuilder pszProvName,
            [MarshalAs(UnmanagedType.U4)] ref int pcbProvName
        );

        /// <summary>
        /// The document is changed in place. The only output is the Signature element appended to
        /// it, so a return without one means the submission stays unsigned.
        /// </summary>
        public static void SignXml(XmlDocument doc, ICertificateInfo certificateInfo,
            string elementToSign, string serviceName)
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            CertStoreHelper csh = new CertStoreHelper();
            X509Certificate2 signingCertificate = csh.GetCertificateFromStore(certificateInfo);
            // Each of the three certificate checks follows one pattern. The test service name
            // skips the reaction. When Globals.ShowErrorRequested is set, the user gets a warning
            // and the method returns unsigned. Otherwise a CsszException with a check-specific
            // code is thrown.
            if (signingCertificate == null)
            {
                // The message text is completed by the local function IdentifikaceCertifikatu,
                // declared further down and callable here because it is a local function.
                var txtMsgCert = string.Format("Nebyl nalezen podpisový certifikát uživatele ({0}).",
                    IdentifikaceCertifikatu());
                if (serviceName != "IkreDpnTestService")
                {
                    if (Globals.ShowErrorRequested)
                    {
                        Logger.Result(MethodBase.GetCurrentMethod(),
                            new LoggerParams("return", txtMsgCert + " Podání nebude elektronicky podepsáno."));
                        InformationMessageBox.ShowModalTimer(null,
                            txtMsgCert + "\nPodání nebude elektronicky podepsáno.",
                            "Upozornění", 5);
                        return;
                    }
                    else
                    {
                        throw new CsszException(10011, txtMsgCert, (System.Reflection.MethodBase)null, null);
                    }
                }
                else return;
            }

            // For the test service this and the expiry check do not return, so signing proceeds
            // and relies on the key lookup further down.
            if (signingCertificate.PrivateKey == null)
            {
                var txtMsgPK =
                    string.Format("K osobnímu certifikátu {0} nebyl nalezen odkaz na privátní klíč.",
                        IdentifikaceCertifikatu());
                if (serviceName != "IkreDpnTestService")
                {
                    if (Globals.ShowErrorRequested)
                    {
                        Logger.Result(MethodBase.GetCurrentMethod(),
                            new LoggerParams("return", txtMsgPK + " Podání nebude elektronicky podepsáno."));
                        InformationMessageBox.ShowModalTimer(null,
                            txtMsgPK + "\nPodání nebude elektronicky podepsáno.",
                            "Upozornění", 5);
                        return;
                    }
                    else
                    {
                        throw new CsszException(10026, txtMsgPK, (System.Reflection.MethodBase)null, null);
                    }
                }
            }

            // Compared with local time, so a certificate is rejected only once its NotAfter moment
            // has passed.
            if (signingCertificate.NotAfter < DateTime.Now)
            {
                var txtMsgValidity =
                    string.Format("Osobní certifikát již není platný.\nDatum platnosti skončila dne {0}.",
                        signingCertificate.NotAfter);
                if (serviceName != "IkreDpnTestService")
                {
                    if (Globals.ShowErrorRequested)
                    {
                        Logger.Result(MethodBase.GetCurrentMethod(),
                            new LoggerParams("return", txtMsgValidity + " Podání nebude elektronicky podepsáno."));
                        InformationMessageBox.ShowModalTimer(null,
                            txtMsgValidity + "\nPodání nebude elektronicky podepsáno.",
                            "Upozornění", 5);
                        return;
                    }
                    else
                    {
                        throw new CsszException(10027, txtMsgValidity, (System.Reflection.MethodBase)null, null);
                    }
                }
            }

            // Describes the certificate for messages. With no hash it gives " / issuer / serial";
            // with hash "AB12" it gives ", hash: AB12".
            string IdentifikaceCertifikatu()
            {
                string txtMsgCertId;
                if (string.IsNullOrEmpty(certificateInfo.HashString))
                {
                    txtMsgCertId = " / " + certificateInfo.Issuer + " / " + certificateInfo.SerialNumber;
                }
                else
                {
                    txtMsgCertId = ", hash: " + certificateInfo.HashString;
                }

                return txtMsgCertId;
            }

            string cryptoProvider = "";
            XmlElement elementForSigning = null;
            // With cryptoProvider empty, the element is matched by local name in any namespace.
            XmlNodeList elements = string.IsNullOrWhiteSpace(cryptoProvider)
                ? doc.SelectNodes("//*[local-name()='" + elementToSign + "']")
                : doc.GetElementsByTagName(elementToSign, cryptoProvider);
            // A missing element is a plain exception, thrown whatever the service or error mode.
            if (elements.Count == 0)
            {
                throw new Exception("No element '" + elementToSign + "' was found");
            }

            // Only the first matching element is signed; later matches are ignored.
            elementForSigning = (XmlElement) elements[0];

            // Every Id in the signature derives from this value, for example "xmldsig-<guid>"
            // gives "xmldsig-<guid>-sigvalue", "xmldsig-<guid>-ref0" and
            // "xmldsig-<guid>-signedprops".
            string signatureId = "xmldsig-" + Guid.NewGuid();
            XmlSigned xadesSignedXml;
            if (elementForSigning == null)
            {
                xadesSignedXml = new XmlSigned(doc);
            }
            else
            {
                xadesSignedXml = new XmlSigned(elementForSigning);
            }

            xadesSignedXml.Signature.Id = signatureId;

            RSA rsa = null;
            try
            {
                // RSACertificateExtensions.GetRSAPrivateKey is reached by reflection. When the
                // type cannot be loaded, rsa stays null and the null check below reports the
                // failure.
                Type rSATypeex =
                    Type.GetType(
                        "System.Security.Cryptography.X509Certificates.RSACertificateExtensions, System.Core, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
                if (rSATypeex != null)
                {
                    // A static method, so the target object is null and the certificate is the
                    // only argument.
                    object rsaff = rSATypeex.InvokeMember("GetRSAPrivateKey", BindingFlags.InvokeMethod, null, null,
                        new object[] {signingCertificate});
                    rsa = rsaff as RSA;
                }
            }
            catch
            {
                // If the reflective call throws, the older PrivateKey property is tried; a key
                // that is not RSA fails the cast and ends signing with a warning.
                try
                {
                    rsa = (RSA) signingCertificate.PrivateKey;
                }
                catch
                {
                    //инициализация не выполнена
                    Logger.Result(MethodBase.GetCurrentMethod(),
                        new LoggerParams("return", "Nelze načíst privátní klíč z podpisu. Podání nebude elektronicky podepsáno."));
                    InformationMessageBox.Show(null,
                        "Nelze načíst privátní klíč z podpisu.\nPodání nebude elektronicky podepsáno.",
                        "Upozornění", MessageBoxButtons.OK);
                    return;
                }
            }

            // Both lookup paths can leave rsa null, for instance when the type was not found or
            // the key is not RSA.
            if (rsa == null)
            {
                //инициализация не выполнена
                Logger.Result(MethodBase.GetCurrentMethod(),
                    new LoggerParams("return", "Nelze inicializovat systémový kryptografický algoritmus. Podání nebude elektronicky podepsáno."));
                InformationMessageBox.Show(null,
                    "Nelze inicializovat systémový kryptografický algoritmus.\nPodání nebude elektronicky podepsáno.",
                    "Upozornění", MessageBoxButtons.OK);
                return;
            }
            else
            {
                xadesSignedXml.SigningKey = rsa;
            }

            // RSA with SHA-256, matching the SHA-256 digests used for the references.
            xadesSignedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
            xadesSignedXml.SignatureValueId = xadesSignedXml.Signature.Id + "-sigvalue";

            Reference reference = new Reference();
            // An empty URI references the whole document that contains the signature.
            reference.Uri = "";
            reference.Id = xadesSignedXml.Signature.Id + "-ref0";
            // The enveloped transform removes the Signature element itself before digesting;
            // without it the digest would cover the signature being created.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            // Exclusive canonicalization; the true argument keeps XML comments in the digested
            // form.
            reference.AddTransform(new XmlDsigExcC14NTransform(true));
            reference.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";

            xadesSignedXml.AddReference(reference);
            xadesSignedXml.KeyInfo =
                new KeyInfo();
            // WholeChain puts the signer and its chain certificates into KeyInfo.
            // AddXAdESProperties later reads these same certificates for SigningCertificate.
            xadesSignedXml.KeyInfo.AddClause(new KeyInfoX509Data(signingCertificate, X509IncludeOption.WholeChain));

            // Must run after KeyInfo is set, because the properties enumerate its first clause,
            // and before ComputeSignature, so the signed-properties reference is digested.
            AddXAdESProperties(doc, xadesSignedXml, signingCertificate);

            // A failed computation is logged and shown to the user, and the method returns without
            // adding a signature.
            try
            {
                xadesSignedXml.ComputeSignature();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                InformationMessageBox.ShowModal(null, "Podání se nepodařilo elektronicky podepsat.\nPodání nebude elektronicky podepsáno.", "Upozornění");
                return;
            }
            XmlElement xmlDigitalSignature = xadesSignedXml.GetXml();

            // The signature becomes the last child of the signed element; ImportNode is needed
            // because GetXml builds the element in a different owner document.
            if (elementForSigning != null)
            {
                elementForSigning.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
            }
            else
            {
                //Adding signature to document object so that it is on the second level
                doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Builds the XAdES QualifyingProperties tree and adds a second reference pointing to its
        /// SignedProperties element. The reference URI "#&lt;id&gt;-signedprops" and the Id
        /// attribute set below must match, or the reference cannot be resolved.
        /// </summary>
        private static void AddXAdESProperties(XmlDocument document, XmlSigned xadesSignedXml, X509Certificate2 signingCertificate)
        {
            // The Type URI marks this reference as pointing at XAdES SignedProperties.
            Reference reference = new Reference
            {
                Uri = "#" + xadesSignedXml.Signature.Id + "-signedprops",
                Type = "http://uri.etsi.org/01903/v1.3.2#SignedProperties",
                DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256"
            };

            xadesSignedXml.AddReference(reference);
            XmlElement Object = document.CreateElement("ds", "Object", SignedXml.XmlDsigNamespaceUrl);

            // The XAdES elements use the prefix "valvivex" bound to the XAdES namespace; the
            // namespace, not the prefix, identifies them.
            XmlElement qualifyingProperties = document.CreateElement("valvivex", "QualifyingProperties",
                "http://uri.etsi.org/01903/v1.3.2#");
            // Target links the properties back to the Signature element by its Id.
            qualifyingProperties.SetAttribute("Target", "#" + xadesSignedXml.Signature.Id);
            Object.AppendChild(qualifyingProperties);

            XmlElement signedProperties = document.CreateElement("valvivex", "SignedProperties",
                "http://uri.etsi.org/01903/v1.3.2#");
            signedProperties.SetAttribute("Id", xadesSignedXml.Signature.Id + "-signedprops");
            qualifyingProperties.AppendChild(signedProperties);

            XmlElement signedSignatureProperties = document.CreateElement("valvivex", "SignedSignatureProperties",
                "http://uri.etsi.org/01903/v1.3.2#");
            signedProperties.AppendChild(signedSignatureProperties);

            XmlElement signingTime = document.CreateElement("valvivex", "SigningTime", "http://uri.etsi.org/01903/v1.3.2#");
            // Local time with milliseconds and the UTC offset, for example "+01:00".
            signingTime.InnerText = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
            signedSignatureProperties.AppendChild(signingTime);

            XmlElement signingCertificateNode = document.CreateElement("valvivex", "SigningCertificate",
                "http://uri.etsi.org/01903/v1.3.2#");
            signedSignatureProperties.AppendChild(signingCertificateNode);

            //Getting KeyInfo into Enumeration
            IEnumerator keyInfoEnum = xadesSignedXml.KeyInfo.GetEnumerator();
            // The first KeyInfo clause is the KeyInfoX509Data added in SignXml, so the cast holds
            // as long as that clause stays first.
            if (keyInfoEnum.MoveNext())
            {
                KeyInfoX509Data x509Data = (KeyInfoX509Data) keyInfoEnum.Current;
                var certificates = x509Data.Certificates;

                // One Cert entry is written for every certificate in the chain, not only the
                // signer.
                foreach (X509Certificate2 cert in certificates)
                {
                    XmlElement cert509Node = document.CreateElement("valvivex", "Cert", "http://uri.etsi.org/01903/v1.3.2#");
                    signingCertificateNode.AppendChild(cert509Node);

                    XmlElement certDigest = document.CreateElement("valvivex", "CertDigest",
                        "http://uri.etsi.org/01903/v1.3.2#");
                    cert509Node.AppendChild(certDigest);

                    // Created without a prefix in the XML-DSig namespace, so the element declares
                    // that namespace itself.
                    XmlElement DigestMethod = document.CreateElement("DigestMethod", "http://www.w3.org/2000/09/xmldsig#");
                    XmlAttribute DigestMethodAlgorithm = document.CreateAttribute("Algorithm");
                    DigestMethodAlgorithm.InnerText = "http://www.w3.org/2001/04/xmlenc#sha256";
                    DigestMethod.Attributes.Append(DigestMethodAlgorithm);
                    certDigest.AppendChild(DigestMethod);

                    XmlElement DigestValue = document.CreateElement("DigestValue", "http://www.w3.org/2000/09/xmldsig#");
                    // The digest is SHA-256, matching the Algorithm declared in DigestMethod.
                    using (var sha256 = SHA256.Create())
                    {
                        // The digest is taken over the certificate's DER bytes and stored as
                        // Base64.
                        var hash = sha256.ComputeHash(cert.RawData);
                        DigestValue.InnerText = Convert.ToBase64String(hash);
                    }

                    certDigest.AppendChild(DigestValue);

                    XmlElement issuerSerial = document.CreateElement("valvivex", "IssuerSerial",
                        "http://uri.etsi.org/01903/v1.3.2#");
                    cert509Node.AppendChild(issuerSerial);

                    XmlElement X509IssuerName = document.CreateElement("X509IssuerName",
                        "http://www.w3.org/2000/09/xmldsig#");
                    X509IssuerName.InnerText = cert.Issuer;
                    issuerSerial.AppendChild(X509IssuerName);

                    XmlElement X509SerialNumber = document.CreateElement("X509SerialNumber",
                        "http://www.w3.org/2000/09/xmldsig#");
                    // SerialNumber is the hexadecimal string exposed by X509Certificate.
                    X509SerialNumber.InnerText = cert.SerialNumber;
                    issuerSerial.AppendChild(X509SerialNumber);
                }
            }

            var signedDataObjectProperties = document.CreateElement("valvivex", "SignedDataObjectProperties",
                "http://uri.etsi.org/01903/v1.3.2#");
            signedProperties.AppendChild(signedDataObjectProperties);

            // Object I
            var dataObjectFormat1 = document.CreateElement("valvivex", "DataObjectFormat",
                "http://uri.etsi.org/01903/v1.3.2#");

            var objectReference = document.CreateAttribute("ObjectReference");
            // Points to the document reference created in SignXml ("-ref0") and declares its
            // content as application/xml.
            objectReference.Value = "#" + xadesSignedXml.Signature.Id + "-ref0";
            dataObjectFormat1.Attributes.Append(objectReference);
            signedDataObjectProperties.AppendChild(dataObjectFormat1);
            XmlElement mimeType = document.CreateElement("valvivex", "MimeType", "http://uri.etsi.org/01903/v1.3.2#");
            mimeType.InnerText = "application/xml";
            dataObjectFormat1.AppendChild(mimeType);

            //IdObject
            xadesSignedXml.AddXadesObject(Object);

            //Signature Object
            System.Security.Cryptography.Xml.DataObject dataObject = new System.Security.Cryptography.Xml.DataObject();
            dataObject.Id = "XadesObject";
            // SelectNodes(".") yields a one-item list that holds the QualifyingProperties element
            // itself.
            dataObject.Data = qualifyingProperties.SelectNodes(".");
            xadesSignedXml.AddObject(dataObject);
        }
        /// <summary>
        /// Maps an RSA signature algorithm OID to a hash name, for example "1.2.840.113549.1.1.11"
        /// to "SHA256"; any other OID gives an empty string.
        /// </summary>
        private static string getAlgorithmRSA(string oid)
        {
            string hashFunctionName = "";
            switch (oid)
            {
                case "1.2.840.113549.1.1.4":
                    hashFunctionName = "MD5";
                    break;
                case "1.2.840.113549.1.1.5":
                    hashFunctionName = "SHA1";
                    break;
                case "1.2.840.113549.1.1.11":
                    hashFunctionName = "SHA256";
                    break;
                case "1.2.840.113549.1.1.12":
                    hashFunctionName = "SHA384";
                    break;
                case "1.2.840.113549.1.1.13":
                    hashFunctionName = "SHA512";
                    break;
            }
            return hashFunctionName;
        }
    }
}
