/*
 * Configures and checks the requests for the electronic prescription interface in group CuLekar,
 * interface version 201704E, and reshapes their replies. The constructor passes the call context
 * to TenantCustom and then calls Settings, which fills the base fields that Create later reads to
 * build the message. ValidateResult checks that the reply echoes the ID of the sent message, and
 * ResponseToXmlDocument converts the reply. For NacistPredpisCU both jobs are done in
 * NacistPredpisToXmlDocument. On error code D003 it reconfigures this same instance, sends a
 * second request about the cancelled prescription and merges that reply.
 */
using System;
using System.Linq;

namespace valvivex.eRecept
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class TenantCuEreceptu : TenantCustom
    {
        public TenantCuEreceptu(SuklApi functionId, Synchronizer sr, System.Threading.CancellationTokenSource tokenSource, ParamsSender input, User user, SuklMessageParams par) :
            base(functionId, sr, tokenSource, input, user)
        {
            Settings(par);
        }

        /// <summary>
        /// Settings rewrites the shared fields on every call, so calling it again with other
        /// parameters turns this instance into the builder for another function;
        /// NacistPredpisToXmlDocument does exactly that. Cases that don't assign putBody keep its
        /// current value, which is true from the base field unless an earlier call set it to false.
        /// </summary>
        public override void Settings(SuklMessageParams p)
        {
            suklMessageParams = p;
            // The version, soap group and root namespace are the same for every function here.
            // Only the root element, the SOAP action and the header, signature and body flags vary
            // per case.
            podporovanaVerzeRozhrani = "201704E";
            suklSoapGroup = SuklSoapGroup.CuLekar;
            rootElementNamespace = "http://www.sukl.cz/erp/201704";

            switch (p.suklFunctionId)
            {
                // The ping sends only the root element with the Zprava header, with no body and no
                // signature.
                case SuklApi.AppPingCU:
                    // Ping
                    rootElementName = "AppPingDotaz";
                    soapActionName = "AppPing";
                    putZprava = true;
                    putSignature = false;
                    putBody = false;
                    break;
                // Unlike the plain ping, this ping is signed with the user's certificate, still
                // without a body.
                case SuklApi.AppPingZEPCU:
                    // Ping
                    rootElementName = "AppPingZEPDotaz";
                    soapActionName = "AppPingZEP";
                    putZprava = true;
                    putSignature = true;
                    putBody = false;
                    break;
                case SuklApi.ZalozitPredpisCU:
                    rootElementName = "ZalozeniPredpisuDotaz";
                    soapActionName = "ZalozitPredpis";
                    putZprava = true;
                    // A user without a SuklToken gets an XML signature on this request; with a
                    // token the request goes unsigned.
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    break;
                case SuklApi.NacistPredpisCU:
                    // Load
                    rootElementName = "NacteniPredpisuDotaz";
                    soapActionName = "NacistPredpis";
                    putZprava = true;
                    putSignature = false;
                    break;
                case SuklApi.NacistVydejeCU:
                    // Load
                    rootElementName = "NacteniVydejeDotaz";
                    soapActionName = "NacistVydej";
                    putZprava = true;
                    putSignature = false;
                    break;
                case SuklApi.ZrusitPredpisCU:
                    // Cancel
                    rootElementName = "ZruseniPredpisuDotaz";
                    soapActionName = "ZrusitPredpis";
                    putZprava = true;
                    putSignature = false;
                    break;
                case SuklApi.ZmenitPredpisCU:
                    rootElementName = "ZmenaPredpisuDotaz";
                    soapActionName = "ZmenitPredpis";
                    putZprava = true;
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    break;
                case SuklApi.NacistInformaceOZrusenemPredpisuCU:
                    // GetCancelledItem
                    rootElementName = "NacteniInformaceOZrusenemPredpisuDotaz";
                    soapActionName = "NacistInformaceOZrusenemPredpisu";
                    putZprava = true;
                    putSignature = false;
                    break;
                // Because the constructor calls Settings, a function outside this list already
                // fails when the tenant is constructed. messegeError is filled with the service
                // name, the function ID and the interface version.
                default:
                    throw new NotSupportedException(String.Format(messegeError, "Centrální úložiště elektronických  receptů", p.suklFunctionId.ToString(), podporovanaVerzeRozhrani));
            }
        }

        /// <summary>
        /// Returns true or throws; it never returns false. It compares the ID_Podani element of the
        /// converted reply with the ID of the sent message. errMsg arrives as a format string, and
        /// its {0} is filled with the reply element name before the exception is thrown.
        /// </summary>
        public override bool ValidateResult(System.Xml.XmlDocument response, SuklMessage suklMessage, ref string errMsg)
        {
            // The ID check for this function runs in NacistPredpisToXmlDocument, which is called
            // from ResponseToXmlDocument.
            if (input.functionId == SuklApi.NacistPredpisCU)
            {
                // u funkce NacistPredpis se parsuje vystup z fce, protoze vystupem je atribut version a response
                return true;
            }
            TraceHelper.WriteLine(this, "+", "ValidateResult");
            // AppPingCU replies get no ID check: the method only logs and returns true.
            if (functionId != SuklApi.AppPingCU)
            {
                TraceHelper.WriteLine(null, "", "SuklTrans", "kontrola id message");
                System.Xml.XmlNode x;
                // Each case looks up Result/Success/Response/<reply element>/Zprava/ID_Podani in
                // the reply. If the node is missing, the case throws NullReferenceException with
                // the completed errMsg.
                switch (functionId)
                {
                    case SuklApi.AppPingZEPCU:
                        x = response.SelectSingleNode(String.Format(@"Result/Success/Response/{0}/Zprava/ID_Podani", "AppPingZEPOdpoved"));
                        if (x == null)
                        {
                            errMsg = String.Format(errMsg, "AppPingZEPOdpoved");
                            TraceHelper.WriteLine(this, "?", errMsg);
                            throw new NullReferenceException(errMsg);
                        }
                        break;
                    case SuklApi.ZalozitPredpisCU:
                        x = response.SelectSingleNode(String.Format(@"Result/Success/Response/{0}/Zprava/ID_Podani", "ZalozeniPredpisuOdpoved"));
                        if (x == null)
                        {
                            errMsg = String.Format(errMsg, "ZalozeniPredpisuOdpoved");
                            TraceHelper.WriteLine(this, "?", errMsg);
                            throw new NullReferenceException(errMsg);
                        }
                        break;
                    case SuklApi.ZrusitPredpisCU:
                        x = response.SelectSingleNode(String.Format(@"Result/Success/Response/{0}/Zprava/ID_Podani", "ZruseniPredpisuOdpoved"));
                        if (x == null)
                        {
                            errMsg = String.Format(errMsg, "ZruseniPredpisuOdpoved");
                            TraceHelper.WriteLine(this, "?", errMsg);
                            throw new NullReferenceException(errMsg);
                        }
                        break;
                    case SuklApi.ZmenitPredpisCU:
                        x = response.SelectSingleNode(String.Format(@"Result/Success/Response/{0}/Zprava/ID_Podani", "ZmenaPredpisuOdpoved"));
                        if (x == null)
                        {
                            errMsg = String.Format(errMsg, "ZmenaPredpisuOdpoved");
                            TraceHelper.WriteLine(this, "?", errMsg);
                            throw new NullReferenceException(errMsg);
                        }
                        break;
                    // Functions not listed here, such as NacistVydejeCU or
                    // NacistInformaceOZrusenemPredpisuCU, reach this default and throw.
                    default:
                        errMsg = String.Format("Neznámý identifikátor zprávy ({0})", functionId.ToString());
                        TraceHelper.WriteLine(this, "?", errMsg);
                        throw new NotImplementedException(errMsg);
                }
                // The comparison is ordinal and ignores case, so an echoed ID that differs from
                // the lowercase Guid text only in letter case still matches. Any other difference
                // throws.
                if (!String.Equals(x?.InnerText, suklMessage.ID_Zpravy, StringComparison.OrdinalIgnoreCase))
                {
                    var ex = new ApplicationException("ID odesílané a přijaté zprávy ze SÚKLu nejsou shodné.");
                    TraceHelper.WriteLine(this, "?", nameof(ValidateResult), ex);
                    throw ex;
                }
            }
            TraceHelper.WriteLine(this, "-", nameof(ValidateResult));
            return true;
        }

        /// <summary>
        /// Returns true only for the six listed functions. NacistVydejeCU and
        /// NacistInformaceOZrusenemPredpisuCU, which Settings also accepts, give false.
        /// </summary>
        public static bool IsContainsSuklApi(SuklApi functionId)
        {
            switch (functionId)
            {
                case SuklApi.AppPingCU:
                case SuklApi.AppPingZEPCU:
                case SuklApi.ZalozitPredpisCU:
                case SuklApi.NacistPredpisCU:
                case SuklApi.ZrusitPredpisCU:
                case SuklApi.ZmenitPredpisCU:
                    return true;
                default: break;
            }
            return false;
        }

        /// <summary>
        /// r is passed by reference because the NacistPredpisCU path can replace it with a new
        /// result object, and the caller then sees that object.
        /// </summary>
        public override System.Xml.XmlDocument ResponseToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg)
        {
            // v tenant cuereceptu pouziva a dela se vlastni zpracovani pro fci nacist predpis
            if (this.input.functionId == SuklApi.NacistPredpisCU)
            {
                return NacistPredpisToXmlDocument(ref r, suklMessage, ref errMsg);
            }
            else
            {
                // All other functions get the plain conversion, and their ID check happens in
                // ValidateResult.
                return SuklToolbox.ResponseToXmlDocument(r);
            }
        }

        private System.Xml.XmlDocument NacistPredpisToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument { XmlResolver = null };
            System.Xml.XmlElement xResult = xmlDoc.CreateElement("Success"); // XMLRespons.SUCCESS
            xmlDoc.AppendChild(xResult);
            System.Xml.XmlDocument xml_ = null;

            if (r != null)
            {
                TraceHelper.WriteLine(null, "", "SuklTrans", "parse message nacist predpis");
                xml_ = SuklToolbox.ResponseToXmlDocument(r);

                if (r.IsSuccessful)
                {
                    // This is the same ID check as in ValidateResult, done here because
                    // ValidateResult skips this function. errMsg is a format string filled with
                    // the reply element name.
                    var xz = xml_.SelectSingleNode(string.Format(@"Result/Success/Response/{0}/Zprava/ID_Podani", "NacteniPredpisuOdpoved"));
                    if (xz == null)
                    {
                        errMsg = String.Format(errMsg, "NacteniPredpisuOdpoved");
                        throw new NullReferenceException(errMsg);
                    }
                    if (!String.Equals(xz.InnerText, suklMessage.ID_Zpravy, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ApplicationException("ID odesílané zprávy a ID zprávy ze SUKL nejsou shodné.");
                    }

                    System.Xml.XmlElement xRecept = xmlDoc.CreateElement("Recept"); // XMLConstant.RECEPT
                    xResult.AppendChild(xRecept);
                    System.Xml.XmlAttribute xAttributeVersion = xmlDoc.CreateAttribute("Version");
                    var xzz = xml_.SelectSingleNode("Result/Success/Response/NacteniPredpisuOdpoved/Zprava/Verze");
                    // A missing Verze element gives an empty Version attribute instead of an
                    // error.
                    xAttributeVersion.InnerText = xzz != null ? xzz.InnerText : "";
                    xRecept.Attributes.Append(xAttributeVersion);

                    System.Xml.XmlElement xResponse = xmlDoc.CreateElement("Response"); // XMLReceiptResponse.ELEMENT_NAME
                    xRecept.AppendChild(xResponse);
                    System.Xml.XmlNode xNacteniPredpisu = xml_.SelectSingleNode(string.Format(@"Result/Success/Response/{0}", "NacteniPredpisuOdpoved"));

                    if (xNacteniPredpisu == null)
                    {
                        throw new NullReferenceException("Úložiště SUKL nevrátilo element NacteniPredpisuOdpoved.");
                    }
                    else
                    {
                        // The node belongs to xml_, which is another document, so it must be
                        // deep-imported. The whole reply element, Zprava header included, goes
                        // under Response.
                        xResponse.AppendChild(xmlDoc.ImportNode(xNacteniPredpisu, true));
                    }

                    if (r != null && r.IsSuccessful)
                    {
                        // The replaced r goes back to the caller through ref. xml_ becomes the
                        // conversion of this new result, so the caller gets the reshaped document
                        // in place of the raw reply.
                        r = new ResultNacteniReceptu(this.input, xmlDoc);
                        xml_ = SuklToolbox.ResponseToXmlDocument(r);
                    }
                }
                else
                {
                    // The code is trimmed and upper-cased before the comparison, so " d003 " also
                    // matches. A missing Kod gives null and leaves the failure as it is.
                    var xs = xml_.SelectSingleNode("Result/Failure/Detail/WebResponse/XML/Fault/detail/Chyba/Kod")?.InnerText.Trim().ToUpper();
                    if (xs == "D003") // element Kod ve strukture Detail/WebResponse/XML/Fault/detail/Chyba/
                    {
                        TraceHelper.WriteLine(null, "", "SuklTrans", "info o zrusenem dokladu");
                        System.Xml.XmlDocument tmpDoc = new System.Xml.XmlDocument { XmlResolver = null };
                        tmpDoc = new System.Xml.XmlDocument { XmlResolver = null };
                        // The follow-up body is a new Doklad that holds deep copies of the
                        // Pristupujici and Identifikator elements from the original request.
                        System.Xml.XmlElement tmpRoot = tmpDoc.CreateElement("Doklad");
                        tmpDoc.AppendChild(tmpRoot);
                        System.Xml.XmlNode importNode = tmpDoc.ImportNode(input.MessageXml.SelectSingleNode("Doklad/Pristupujici"), true);
                        tmpRoot.AppendChild(importNode);

                        importNode = tmpDoc.ImportNode(input.MessageXml.SelectSingleNode("Doklad/Identifikator"), true);
                        tmpRoot.AppendChild(importNode);

                        TraceHelper.WriteLine(null, "", "SuklTrans", "create message nacist vydej");
                        // Settings switches this instance to NacistInformaceOZrusenemPredpisuCU,
                        // which changes the root element and the SOAP action. The iD_Zpravy field
                        // is not regenerated, so the follow-up carries the same message ID as the
                        // first request.
                        var par = new SuklMessageParams(user, SuklApi.NacistInformaceOZrusenemPredpisuCU, tmpDoc);
                        Settings(par);
                        // Create appends a root element, so the follow-up starts from a new document.
                        xmlMessage = new System.Xml.XmlDocument { XmlResolver = null };
                        suklMessage = Create();
                        TraceHelper.WriteLine(null, "", "SuklTrans", "send message nacist vydej");
                        State currentState = State.SendingData;
                        // The follow-up is sent synchronously with the same synchronizer and
                        // cancellation source. suklMessage now refers to the new message, so the
                        // ID check below compares against it.
                        r = SenderWrapper.PostData(sr, this.token, ref currentState, suklMessage, user, input);

                        // If the synchronizer was terminated in the meantime, the reply is
                        // dropped. r becomes null for the caller, and the failure conversion of
                        // the first reply is returned.
                        if (sr.Terminated)
                        {
                            r = null;
                        }
                        if (r != null && r.IsSuccessful)
                        {
                            // xml_ now holds the follow-up reply.
                            xml_ = SuklToolbox.ResponseToXmlDocument(r);
                            var zxzxz = xml_.SelectSingleNode(string.Format(@"Result/Success/Response/{0}/Zprava/ID_Podani", "NacteniInformaceOZrusenemPredpisuOdpoved"));
                            if (zxzxz == null)
                            {
                                throw new NullReferenceException("Ze SUKL nebyl vrácen element NacteniInformaceOZrusenemPredpisuOdpoved/Zprava/ID_Podani.");
                            }
                            if (!String.Equals(zxzxz.InnerText, suklMessage.ID_Zpravy, StringComparison.OrdinalIgnoreCase))
                            {
                                throw new ApplicationException("ID odesílané zprávy a ID zprávy ze SUKL nejsou shodné.");
                            }
                            // Unlike the success path, this result has ZrusenyPredpis directly
                            // under Success, with no Recept element.
                            System.Xml.XmlElement xZrusenyPredpis = xmlDoc.CreateElement("ZrusenyPredpis");// XMLConstant.ZRUSENY_PREDPIS
                            xResult.AppendChild(xZrusenyPredpis);
                            System.Xml.XmlAttribute xAttributeVersion = xmlDoc.CreateAttribute("Version");
                            var xzzssza = xml_.SelectSingleNode("Result/Success/Response/NacteniInformaceOZrusenemPredpisuOdpoved/Zprava/Verze");
                            xAttributeVersion.InnerText = xzzssza != null ? xzzssza.InnerText : "";
                            xZrusenyPredpis.Attributes.Append(xAttributeVersion);

                            System.Xml.XmlElement xResponse = xmlDoc.CreateElement("Response"); // XMLReceiptResponse.ELEMENT_NAME
                            xZrusenyPredpis.AppendChild(xResponse);
                            System.Xml.XmlNode xNacteniInfoZruseni = xml_.SelectSingleNode(string.Format(@"Result/Success/Response/{0}", "NacteniInformaceOZrusenemPredpisuOdpoved"));

                            if (xNacteniInfoZruseni == null)
                            {
                                throw new NullReferenceException("Úložiště SUKL nevrátilo element NacteniInformaceOZrusenemPredpisuOdpoved.");
                            }
                            else
                            {
                                xResponse.AppendChild(xmlDoc.ImportNode(xNacteniInfoZruseni, true));
                            }

                            if (r != null && r.IsSuccessful)
                            {
                                r = new ResultNacteniReceptu(this.input, xmlDoc);
                                xml_ = SuklToolbox.ResponseToXmlDocument(r);
                            }
                        }
                    } // if (xs == "D003")
                }
            }
            // Without D003, or when the follow-up fails, xml_ still holds the failure conversion
            // of the first reply, while r may already hold the follow-up result.
            return xml_;
        }
    }
}
