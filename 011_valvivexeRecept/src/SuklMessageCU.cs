/*
 * SuklMessageCU is the message type that TenantCustom.Create returns. It passes every constructor
 * argument to SuklMessage and only adds a trace entry. Its one override, GetUrl, maps the server
 * type and soap group to an endpoint address. The direct SSL server types pick a fixed address per
 * group from a test table or a production table. The *_VIA_CGMSERVER types build the address from
 * the ServerName, ServerPort and CertificateThumbPrint of the ServerID.
 */
using System;

namespace valvivex.eRecept
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SuklMessageCU : SuklMessage
    {
        public SuklMessageCU(string soapAction, valvivex.eRecept.ServerID serverId, valvivex.eRecept.SuklSoapGroup soapGroup, valvivex.eRecept.SuklMessageXml message, string version, string iD_zpravy)
            : base(soapAction, serverId, soapGroup, message, version, iD_zpravy)
        {
            TraceHelper.WriteLine(this, "+", "SuklSoap", "Create message CU");
        }

        /// <summary>
        /// Odkaz na pozadovane uloziste.
        /// </summary>
        public override string GetUrl(ServerID serverId, SuklSoapGroup soapGroup)
        {
            string url = "";
            // Unknow is rejected before the server switch, so no server type can build an address
            // for it. For the SSL types, any group that is not listed also throws in the inner
            // default.
            if (soapGroup == SuklSoapGroup.Unknow) throw new ApplicationException("Chybějící nastavení pro SoapGroup.");
            switch (serverId.ID)
            {
                case SuklServerType.TESTOVACI_SSL_SPOJENI:
                    switch (soapGroup)
                    {
                        case SuklSoapGroup.CuLekar:
                            url = @"https://lekar-soap.test-erecept.sukl.cz/cuer/Lekar";
                            break;
                        case SuklSoapGroup.CuLekar2:
                            url = @"https://lekar-soap.test-erecept.sukl.cz/cuer/Lekar2";
                            break;
                        case SuklSoapGroup.Cuep:
                            url = @"https://cuep-soap.test-erecept.sukl.cz";
                            break;
                        case SuklSoapGroup.Cuzo:
                            url = @"https://cuzo-soap.test-erecept.sukl.cz";
                            break;
                        case SuklSoapGroup.CuCis:
                            url = @"https://testprehledy.sukl.cz";
                            break;
                        case SuklSoapGroup.ApiEp:
                            url = @"https://testapi.sukl.cz/epoukaz/v1";
                            break;
                        default:
                            throw new ApplicationException("Neocekavany pruchod skrz case SoapGroup." + soapGroup.ToString());
                    }
                    break;
                // Both production enum values share one table of hosts, while
                // TESTOVACI_SSL_SPOJENI above uses the test hosts for the same groups.
                case SuklServerType.OSTRE_ULOZISTE_SSL_SPOJENI:
                case SuklServerType.OSTRE_ULOZISTE_SSL_SPOJENI2:
                    switch (soapGroup)
                    {
                        case SuklSoapGroup.CuLekar:
                            url = @"https://lekar-soap.erecept.sukl.cz/cuer/Lekar";
                            break;
                        case SuklSoapGroup.CuLekar2:
                            url = @"https://lekar-soap.erecept.sukl.cz/cuer/Lekar2";
                            break;
                        case SuklSoapGroup.Cuep:
                            url = @"https://cuep-soap.erecept.sukl.cz";
                            break;
                        case SuklSoapGroup.Cuzo:
                            url = @"https://cuzo-soap.erecept.sukl.cz";
                            break;
                        case SuklSoapGroup.CuCis:
                            url = @"https://prehledy.sukl.cz";
                            break;
                        case SuklSoapGroup.ApiEp:
                            url = @"https://api.sukl.cz/epoukaz/v1";
                            break;
                        default:
                            throw new ApplicationException("Neocekavany pruchod skrz case SoapGroup." + soapGroup.ToString());
                    }
                    break;
                // Both checks use the string extension IsNullOrEmpty, so a missing host or port
                // stops here with a configuration error instead of producing an address with an
                // empty part.
                case SuklServerType.TESTOVACI_VIA_CGMSERVER:
                    if (serverId.ServerName.IsNullOrEmpty()) throw new ApplicationException("Spojení na cgmserver je špatně nakonfigurované. Není uveden ServerName.");
                    if (serverId.ServerPort.IsNullOrEmpty()) throw new ApplicationException("Spojení na cgmserver je špatně nakonfigurované. Není uveden ServerPort.");
                    string via = String.Empty;
                    // This switch reads the soapGroup field held by the message, not the soapGroup
                    // parameter. Inside this case serverId.ID is TESTOVACI_VIA_CGMSERVER, so every
                    // ternary yields the test segment: CuLekar gives erp-testinvoke and ApiEp
                    // gives epoukaz-api-testinvoke.
                    switch (this.soapGroup)
                    {
                        case SuklSoapGroup.CuLekar: via = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "erp-invoke" : "erp-testinvoke"; break;
                        case SuklSoapGroup.CuLekar2: via = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "erp-invoke2" : "erp-testinvoke2"; break;
                        case SuklSoapGroup.Cuep: via = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "epoukaz-invoke" : "epoukaz-testinvoke"; break;
                        case SuklSoapGroup.Cuzo: via = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "eocko-invoke" : "eocko-testinvoke"; break;
                        case SuklSoapGroup.CuCis: via = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "prehledy-invoke" : "prehledy-testinvoke"; break;
                        case SuklSoapGroup.ApiEp: via = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "epoukaz-api-invoke" : "epoukaz-api-testinvoke"; break;
                        // A group that is not listed leaves via empty, and the address below is
                        // then built with an empty segment between the two slashes.
                        default: break;
                    }
                    // Worked example: ServerName host, ServerPort 8443 and segment erp-testinvoke
                    // give https, then host:8443, then /sukl/erp-testinvoke/, then the certificate
                    // thumbprint as the last path part.
                    url = @"https://" + serverId.ServerName + ":" + serverId.ServerPort + "/sukl/" + via + "/" + serverId.CertificateThumbPrint;
                    break;

                // This case builds the address the same way as the test relay case. Here
                // serverId.ID is OSTRE_VIA_CGMSERVER, so each ternary picks the production
                // segment; for example, Cuzo gives eocko-invoke.
                case SuklServerType.OSTRE_VIA_CGMSERVER:
                    if (serverId.ServerName.IsNullOrEmpty()) throw new ApplicationException("Spojení na cgmserver je špatně nakonfigurované. Není uveden ServerName.");
                    if (serverId.ServerPort.IsNullOrEmpty()) throw new ApplicationException("Spojení na cgmserver je špatně nakonfigurované. Není uveden ServerPort.");
                    string via2 = String.Empty;
                    switch (this.soapGroup)
                    {
                        case SuklSoapGroup.CuLekar: via2 = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "erp-invoke" : "erp-testinvoke"; break;
                        case SuklSoapGroup.CuLekar2: via2 = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "erp-invoke2" : "erp-testinvoke2"; break;
                        case SuklSoapGroup.Cuep: via2 = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "epoukaz-invoke" : "epoukaz-testinvoke"; break;
                        case SuklSoapGroup.Cuzo: via2 = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "eocko-invoke" : "eocko-testinvoke"; break;
                        case SuklSoapGroup.CuCis: via2 = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "prehledy-invoke" : "prehledy-testinvoke"; break;
                        case SuklSoapGroup.ApiEp: via2 = serverId.ID == SuklServerType.OSTRE_VIA_CGMSERVER ? "epoukaz-api-invoke" : "epoukaz-api-testinvoke"; break;
                        default: break;
                    }
                    url = @"https://" + serverId.ServerName + ":" + serverId.ServerPort + "/sukl/" + via2 + "/" + serverId.CertificateThumbPrint;
                    break;
                // Any server type not handled above has no address and throws.
                default: throw new ApplicationException("Není doplněná adresa ostrého úložiště.");
            }

            return url;
        }
    }
}
