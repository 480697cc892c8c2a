namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Aplikační stav odpovědi ČSSZ (OdpovedInfo/Status)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CsszResponseStatus
    {
        NONE,
        OK,
        VAROVANI,
        CHYBA
    }
}
