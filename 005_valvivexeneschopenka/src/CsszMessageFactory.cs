/*
 * Builds CsszMessageCustom instances from a CsszParamsFactory in two ways. Create wraps the
 * application message unchanged and takes its SOAP names from CsszSoapFaktory. CreateWithSign
 * builds the body with CsszXmlBuilder, wraps it in a SOAP envelope and signs it when the function
 * requires a signature. It then saves a copy to the temp folder, may register a protocol through
 * WsServices, and stores the resulting number in cisloProtokolu and in the message's idProtokol.
 * GetCertificate lets the user pick a signing certificate, preselecting the current one.
 */
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.UI.Certificates;
using valvivex.eNeschopenka.UI.Forms;
using valvivex.lib;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka 
{
    [ComVisible(false)]
    internal class CsszMessageFactory : CsszMessageAbstract
    {

        /// <summary>
        /// Protocol number from the most recent CreateWithSign. It keeps its previous value when a
        /// call registers no protocol and becomes -1 when registration fails.
        /// </summary>
        public int cisloProtokolu { get; private set; }

        #region Create

        public override CsszMessageCustom Create(CsszParamsFactory p, string uri, ServerCertificatePolicy serverCertificatePolicy)
        {
            // The application XmlDocument is wrapped as it is, with no envelope and no signature.
            var w = new CsszXmlWriter(p.appZprava);
            var soap = new CsszSoapFaktory(p.csszFunctionId);

            return new CsszMessageCustom(soap.soapActionName, p.user.ServerID, soap.podporovanaVerzeRozhrani, w, soap.soapValvivexActionName, soap.showConnectionAbout, soap.ignoreOffline);

                
        }
        #endregion

        #region CreateWithSign
        public override CsszMessageCustom CreateWithSign(CsszParamsFactory p, string uri, ServerCertificatePolicy serverCertificatePolicy)
        {
            var nsManBuilder = new NamespaceManagerBuilder();
            nsManBuilder.Create(null, null);
            var csszBuilder = new CsszXmlBuilder();

            var xmlBody = XmlTool.ToXmlDocument(csszBuilder.BuildXml(p.user, p.csszFunctionId, p.appZprava));
            // Drops the first four characters of the root element name, e.g. a root named
            // "abc:Podani" gives "Podani", and passes the rest to XmlSigner.SignXml; a name
            // shorter than four characters throws.
            var mistnost = xmlBody.DocumentElement.Name.Substring(4);

            // zabalení do obálky
            var xmlMessage = new XmlDocument();
            // With no XmlResolver, the document does not fetch external resources.
            xmlMessage.XmlResolver = null;
            var soapEnv = xmlMessage.CreateElement("soapenv", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            xmlMessage.AppendChild(soapEnv);

            var header = xmlMessage.CreateElement("soapenv", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
            soapEnv.AppendChild(header);

            var body = xmlMessage.CreateElement("soapenv", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
            soapEnv.AppendChild(body);

            var root = xmlMessage.DocumentElement;

            var decl = xmlMessage.CreateXmlDeclaration("1.0", null, null);
            decl.Standalone = "yes";

            // The body is copied in as markup through OuterXml rather than imported as a node.
            body.InnerXml = xmlBody.DocumentElement.OuterXml;

            // .. a podpis
            xmlMessage.InsertBefore(decl, root);

            // Without a certificate the envelope is left unsigned. The warning is logged for every
            // function, and the notice dialogs appear for all but IkreDpnTestService.
            if (csszBuilder.csszSoapInfo.putSignature)
            {
                if(p.user.UserCertificate == null)
                { 
                    Logger.Warning(MethodInfo.GetCurrentMethod(),"Nebyl nalezen podpisový certifikát uživatele.");
                    //Zobrazovat dialog u všech metod kromě testu
                    
                    if (csszBuilder.csszSoapInfo.namespaceName != "IkreDpnTestService") {
                        InformationMessageBox.Show(null, "Nebyl nalezen podpisový certifikát uživatele.\nPodání není elektronicky podepsáno.", "Upozornění",
                            5);
                    }

                }
                // certifikát dostupný
                if (p.user.UserCertificate != null)
                {
                    XmlSigner.SignXml(xmlMessage, p.user.UserCertificate, mistnost,
                        csszBuilder.csszSoapInfo.namespaceName);
                }else if (csszBuilder.csszSoapInfo.namespaceName != "IkreDpnTestService")
                {
                    InformationMessageBox.Show(null, "Nebyl vybrán žádný elektronický podpis.\nPodání není elektronicky podepsáno.", "Upozornění",
                        5);
                }
            }

            // The request is saved under a fixed name per root element in the temp folder, so each
            // call overwrites the previous file of the same kind, even when registration later
            // fails.
            var csszRequestFile = Path.Combine(Path.GetTempPath(),
                "cssz_" + csszBuilder.csszSoapInfo.rootElementName + "_request.xml");
            xmlMessage.Save(csszRequestFile);
            
            
            try
            {
                // Registration runs only for functions that request it, and only for the direct
                // ČSSZ servers or in offline mode; CGM-server routes skip it.
                if (csszBuilder.csszSoapInfo.putProtokol)
                {
                    if (p.user.ServerID.ID == CsszServerType.OSTRE_ULOZISTE ||
                        p.user.ServerID.ID == CsszServerType.TESTOVACI_ULOZISTE || Globals.CsszOffline)
                    {
                        var wsServices = new WsServices(serverCertificatePolicy);
                        cisloProtokolu = wsServices.ZalozProtokol(
                            p.csszFunctionId,
                            csszBuilder.csszSoapInfo.rootElementName,
                            xmlMessage,
                            csszBuilder.namespaceManager,
                            Globals.CsszOffline
                            );
                        // A non-OK HTTP status, like any exception from WsServices, sets the
                        // number to -1, so a failed registration never aborts creating the
                        // message.
                        if(wsServices.StatusCode != HttpStatusCode.OK)
                        {
                            cisloProtokolu = -1;
                        }

                    }
                }
            }
            catch
            {
                cisloProtokolu = -1;
            }

            // Logs the complete envelope, including the signature when one was added.
            Logger.Info(MethodInfo.GetCurrentMethod(),
                new LoggerParams("soapBodyFull", xmlMessage.OuterXml.ToString())
                );

            var cssMessage = new CsszXmlWriter(xmlMessage);
            return
                new CsszMessageCustom(csszBuilder.csszSoapInfo.soapActionName,
                    p.user.ServerID,
                    csszBuilder.csszSoapInfo.podporovanaVerzeRozhrani,
                    cssMessage,
                    csszBuilder.csszSoapInfo.soapValvivexActionName,
                    csszBuilder.csszSoapInfo.showConnectionAbout,
                    csszBuilder.csszSoapInfo.ignoreOffline) {idProtokol = cisloProtokolu};

        }
        #endregion
        //############################################################
        #region userCertificate
        public static X509Certificate2 GetCertificate(X509Certificate2 _certificate)
        {
            // The current certificate only supplies issuer and serial number as a preselection
            // hint; the method returns whatever CertificateUI returns, not its argument.
            CertificateInfo certificateInfo = null;

            if (_certificate != null)
            {
                certificateInfo = new CertificateInfo(_certificate.Issuer, _certificate.SerialNumber);
            }

            _certificate = CertificateUI.SelectCertificateFromPersonalStore(certificateInfo, Globals.DlgOwner);

            return _certificate;
        }
        #endregion
        //############################################################

    }
}
