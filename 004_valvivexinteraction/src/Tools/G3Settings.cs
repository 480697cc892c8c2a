using System;
using System.Runtime.InteropServices;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Kam a s jakým ID serveru jde požadavek: VALVIVEX server z initializeDoc (ServerName,
    /// ServerPort) a ServerID ze vstupu.
    /// </summary>
    [ComVisible(false)]
    public class G3Settings : IDisposable
    {
        public Xml Input { get; private set; }

        /// <summary>
        /// Volat přes VALVIVEX server s udáním cílového serveru (parametr invoke)
        /// </summary>
        public bool UseValvivexServer { get; set; }

        public int TestServerID { get; private set; }

        /// <summary>
        /// Token ze vstupu (element Token), jinak null
        /// </summary>
        public string Token => Input?.SelectSingleValue("Token");

        /// <summary>
        /// Formát adresy, {0} je cesta služby, např. "http://127.0.0.1:8443/{0}". Schéma je http,
        /// pokud ServerName nenese vlastní (např. "https://server"); bez ServerPort bez portu.
        /// </summary>
        public string Url
        {
            get
            {
                string server = Globals.VALVIVEXServer;
                if (string.IsNullOrWhiteSpace(server))
                    throw new InvalidOperationException("V initializeDoc není uveden ServerName, modul nezná VALVIVEX server.");

                string url = server.Contains("://") ? server : "http://" + server;
                if (!string.IsNullOrWhiteSpace(Globals.VALVIVEXPort))
                    url += ":" + Globals.VALVIVEXPort;
                return url + "/{0}";
            }
        }

        public G3Settings(Xml input)
        {
            Input = input;
            bool useValvivexServer = false;
            using (ServerIdHelper serverIdHelper = new ServerIdHelper(input))
            {
                TestServerID = serverIdHelper.GetServerID(ref useValvivexServer);
            }
            UseValvivexServer = useValvivexServer;
        }

        public void Dispose()
        {
            Input = null;
        }
    }
}
