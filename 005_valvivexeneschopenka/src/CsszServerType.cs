namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Cesta k úložišti ČSSZ: přímo (ostré/testovací) nebo přes VALVIVEX server
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CsszServerType
    {
        OSTRE_ULOZISTE,
        TESTOVACI_ULOZISTE,
        OSTRE_VIA_CGMSERVER,
        TESTOVACI_VIA_CGMSERVER
    }
}
