/*
 * Maps the numeric server setting to a CsszServerType and keeps the server name, port and
 * certificate hash alongside it.
 */
namespace valvivex.eNeschopenka.dto
{
    /// <summary>
    /// Cílové úložiště podle Uzivatel/ServerID: 1/-1 přímo ČSSZ (ostré/test), 2/-2 offline nad přímým úložištěm,
    /// 3/-3 přes VALVIVEX server (jméno a port z initializeDoc)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ServerID
    {
        public CsszServerType ID { get; private set; }
        public string ServerName { get; private set; }
        public string ServerPort { get; private set; }
        public string CertificateHash { get; private set; }

        public ServerID(int serverId, IServerIDInitializeDoc initializeXml, string certificateHash)
        {
            // The two server members map directly. Every other value falls to the sign test: a
            // positive value gives OSTRE_ULOZISTE, and zero or a negative value gives
            // TESTOVACI_ULOZISTE.
            switch ((ServerIDs)serverId)
            {
                case ServerIDs.serverIdProdValvivexServer: ID = CsszServerType.OSTRE_VIA_CGMSERVER; break;
                case ServerIDs.serverIdTestValvivexServer: ID = CsszServerType.TESTOVACI_VIA_CGMSERVER; break;
                default: ID = serverId > 0 ? CsszServerType.OSTRE_ULOZISTE : CsszServerType.TESTOVACI_ULOZISTE; break;
            }
            // A null initializeXml leaves both name and port null.
            ServerName = initializeXml?.ServerName;
            ServerPort = initializeXml?.ServerPort;
            CertificateHash = certificateHash;
        }
    }
}
