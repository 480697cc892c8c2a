namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Hodnoty elementu Uzivatel/ServerID: kladné ostré, záporné testovací
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ServerIDs
    {
        serverIdProdSsl = 1,
        serverIdOffline = 2,
        serverIdProdValvivexServer = 3,
        serverIdTestSsl = -1,
        serverIdTestOffline = -2,
        serverIdTestValvivexServer = -3
    }
}
