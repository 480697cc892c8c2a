namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Původ chyby: Zakaznik = chybný vstup od klienta (userXml)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CsszErrId
    {
        Zakaznik = 11003
    }
}
