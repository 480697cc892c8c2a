/*
 * Looks up an AIS database directly on the server. Init builds a LoginClient over an HttpProxy to
 * the given server, and InitAis stores the AIS type and URL. AisGetInfoByUrl sends those to the
 * server and unpacks its reply. Without InitAis, null type and URL are sent.
 */
#region " Using "

using System;
using System.Xml;

#endregion

namespace raldezo
{
    /// <summary>
    ///     <see cref="IClientDirect" /> nad <see cref="LoginClient" /> a <see cref="HttpProxy" />
    /// </summary>
    public class ClientDirect : IClientDirect
    {
        private ILoginClient client;

        private string aisType;

        private string aisUrl;

        public void Init(string serverName, string serverPort)
        {
            client = new LoginClient(new HttpProxy(serverName, serverPort));
        }

        public void InitAis(string aisType, string aisUrl)
        {
            this.aisType = aisType;
            this.aisUrl = aisUrl;
        }

        /// <summary>
        ///     Zjisti databazi AIS: aisInfo je vysledek serveru, ipsUrl server:port, ktery databazi obsluhuje, ipsType typ AIS
        /// </summary>
        public bool AisGetInfoByUrl(out XmlElement aisInfo, out string ipsUrl, out string ipsType, out Guid dbid)
        {
            // Init is required because the client is created only there.
            if (client == null)
            {
                throw new InvalidOperationException("Nebyl proveden Init.");
            }

            IAisGetInfoByUrlResponse resp = client.AisGetInfoByUrl(aisType, aisUrl);
            // Takes the first AisGetInfoByUrlResult element in the SOAP response namespace.
            aisInfo = (XmlElement)resp.Doc.GetElementsByTagName("AisGetInfoByUrlResult", Messages.SoapResponse.NS)[0];
            // For example, server "srv" and port "8080" give "srv:8080".
            ipsUrl = string.Format("{0}:{1}", resp.ServerName, resp.ServerPort);
            ipsType = aisType;
            dbid = resp.AisDbId;
            // Success needs both a successful response and a non-empty database id; the out values
            // are filled either way.
            return resp.IsSuccesful && dbid != Guid.Empty;
        }
    }
}
