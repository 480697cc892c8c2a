/*
 * Runs one complete call to the CSSZ service for CsszTransaction. It builds the User, checks the
 * function id, posts the message through CsszSender, turns the result into XML and loads that into
 * the out CsszResult. It then updates the protocol record: id -1 means the protocol was not
 * created, 0 means no protocol, and any other id gets a state letter written back through
 * WsServices.ZapisOdpoved. The local state variable tracks the current phase and is passed to
 * GeneralFailure when an unexpected exception occurs. Cancellation through the token turns
 * failures into a CsszOfflineModeWriter result.
 */
using logger = valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    using valvivex.eneschopenka.logger;
    using valvivex.eNeschopenka.UI.Forms;
    using System.Windows.Forms;
    using System;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Collections;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;
    using valvivex.eneschopenka;

    [ComVisible(false)]
    internal class CsszTrans
    {
        /// <summary>
        /// funkce spolecna pro ruzna volani smerem k CSSZ
        /// </summary>
        public static IResult CsszTransCall(CancellationToken token, ParamsWriter input, ServerCertificatePolicy serverCertPolicy, out CsszResult csszResult, out CsszException exception)
        {

            exception = null;
            DateTime d = logger.Logger.Method(MethodBase.GetCurrentMethod());

            IResult data = null;
            State state = State.Init;

            // Created up front so every return path hands back a non-null result object.
            csszResult = new CsszResult();
            csszResult.idProtokolu = 0;
            System.Xml.XmlDocument xdoc = null;

            try
            {
                User user = new User(input.UserXml, input.functionId, input.InitializeXml);
                state = State.CreatingCsszMessage;
                
                
                // An id not defined in CsszFunctionID is logged and thrown as error 11002; being a
                // CsszException, it is rethrown below unless cancellation was requested.
                if (Enum.IsDefined(typeof(CsszFunctionID), input.functionId))
                {
                    _ = input.functionId;
                }
                else
                {
                    CsszException ex = new CsszException(11002, "Neočekávaný identifikátor funkce " + input.functionId.ToString());
                    logger.Logger.Exception(ex, MethodBase.GetCurrentMethod());
                    throw ex;
                }
                // Cleared before sending so that a value left over from an earlier call does not
                // suppress error 10320 below.
                Globals.CsszUserCancel = false;
                state = State.SendingData;
                // exception receives whatever PostData reports; it may later be replaced by error
                // 10320.
                data = CsszSender.PostData(token, input.messageCustom, user, input, out exception, serverCertPolicy);
                state = State.ReadResponse;
                // xmlAdre receives a copy of the raw response element and is what ZapisOdpoved
                // stores; it stays empty when the XML has no Result/Output/RawData.
                System.Xml.XmlDocument xmlAdre = new XmlDocument();
                xmlAdre.XmlResolver = null;
                
                if (data != null)
                {
                    // The result writes itself to XML and LoadResult parses that XML back, so
                    // csszResult's fields reflect the response just received.
                    xdoc = CsszToolbox.ResponseToXmlDocument(data, csszResult);

                    csszResult.LoadResult(xdoc);

                    System.Xml.XmlNode odpoved = XmlTool.SelectSingleNode(xdoc, "Result/Output/RawData");
                    if (odpoved != null)
                    {
                        odpoved = odpoved.FirstChild;
                        xmlAdre.LoadXml(odpoved.OuterXml.ToString());
                    }

                    // An offline-mode result is labelled Cancel with state 100.
                    if (data is CsszOfflineModeWriter)
                    {
                        csszResult.HttpStatusCssz = "Cancel";
                        csszResult.HttpStatusCsszState = "100";
                    }

                    switch (input.messageCustom.idProtokol)
                    {
                        // -1: the protocol entry could not be created. With
                        // Globals.ShowErrorRequested a warning box is shown and processing
                        // continues; otherwise error 12001 is thrown, which the CsszException
                        // handler rethrows unless cancellation was requested.
                        case -1:
                            logger.Logger.Warning(MethodBase.GetCurrentMethod(), new LoggerParams("CsszTrans.Protokol", "Podání nebylo založeno do protokolů. Nedostupný server"));
                            
                            csszResult.idProtokolu = -1;
                            csszResult.stavProtokolu = "";
                            if(Globals.ShowErrorRequested)
                                InformationMessageBox.Show(null, "Podání nebylo založeno do protokolů. VALVIVEX Server je nedostupný." , "Varování", (int)MessageBoxIcon.Warning);
                            else
                                throw new CsszException(12001, "Toto podání nebylo založeno do protokolů.");
                            break;
                        case 0:
                            csszResult.idProtokolu = 0;
                            csszResult.stavProtokolu = "";
                            break;
                        // Any other id: the state starts as S, becomes O for application status OK
                        // and F for CHYBA. A CHYBA whose vysledekKod is neither PREKROCEN_CAS nor
                        // NENI_K_DISPOZICI becomes X. Example: CHYBA with vysledekKod
                        // PREKROCEN_CAS gives F, while CHYBA with an empty vysledekKod gives X.
                        default:
                            csszResult.stavProtokolu = "S";
                            csszResult.idProtokolu = input.messageCustom.idProtokol;

                            if (csszResult.aplikacniStatus.ToString()=="OK")
                            {
                                csszResult.stavProtokolu = "O";
                            }

                            

                            using (WsServices service = new WsServices(serverCertPolicy))
                            {
                                if(csszResult.aplikacniStatus.ToString() == "CHYBA")
                                {
                                    csszResult.stavProtokolu = "F";
                                    if (csszResult.vysledekKod != "PREKROCEN_CAS" && csszResult.vysledekKod != "NENI_K_DISPOZICI")
                                    {
                                        csszResult.stavProtokolu = "X";
                                    }

                                        
                                }    
                                // State S is not written back. Any other state is stored together
                                // with the raw response, and a non-OK HTTP status from that write
                                // resets it to S.
                                if (csszResult.stavProtokolu != "S")
                                {
                                    service.ZapisOdpoved(Globals.GetUrl(), input.messageCustom.idProtokol, csszResult, xmlAdre, csszResult.stavProtokolu);

                                    if (service.StatusCode != HttpStatusCode.OK)
                                    {
                                        csszResult.stavProtokolu = "S";
                                        // Error 10320 is set only when the user has not cancelled.
                                        if (!Globals.CsszUserCancel)
                                        { //When user selected "Cancel" do not show an error message for unsuccessful status change
                                            exception = new CsszException(10320, "Nový stav protokolu se nepodařilo uložit.");
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    // Only unsuccessful results that ask for it through NeedFillFailMessage enter
                    // this branch, which starts by logging a warning.
                    if (data.IsSuccessful == false && data.NeedFillFailMessage == true)
                    {
                        logger.Logger.Warning(MethodBase.GetCurrentMethod(), new LoggerParams("CsszTrans", "Něco nedopadlo dobře..."), new LoggerParams("IsSuccessful", data.IsSuccessful.ToString()), new LoggerParams("NeedFillFailMessage", data.NeedFillFailMessage.ToString()));
                        System.Xml.XmlNode top = null;
                        ArrayList ar = new ArrayList();
                        System.Xml.XmlElement item = xdoc.CreateElement("Message");

                        if (ar.Count > 0)
                        {
                            top.RemoveAll();
                            bool first = true;
                            System.Xml.XmlNode itemBefore = null;
                            foreach (System.Xml.XmlElement valueNode in ar)
                            {
                                if (first)
                                {
                                    top.ParentNode.ReplaceChild(valueNode, top);
                                    top = valueNode.ParentNode;
                                    itemBefore = valueNode;
                                    first = false;
                                }
                                else
                                {
                                    top.InsertAfter(valueNode, itemBefore);
                                    itemBefore = valueNode;
                                }
                            }
                            data = new XmlWebFailureFilled(state, xdoc);
                        }
                    }
                }
                logger.Logger.Result(MethodBase.GetCurrentMethod(), d);
                return data;
            }
            catch (CsszException ex)
            {
                // A CsszException during a cancelled call becomes an offline-mode result;
                // otherwise it propagates to the caller.
                if (token.IsCancellationRequested)
                {
                    logger.Logger.Result(MethodBase.GetCurrentMethod(), d);
                    return new CsszOfflineModeWriter(input);
                }
                else
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Any other exception is not propagated: it becomes an offline-mode result when
                // cancelled, else a GeneralFailure carrying the phase recorded in state.
                if (token.IsCancellationRequested)
                {
                    data = new CsszOfflineModeWriter(input);
                }
                else
                {
                    data = new GeneralFailure(state, input, ex, MethodBase.GetCurrentMethod());
                }
                return data;
            }
        }
    }
}
