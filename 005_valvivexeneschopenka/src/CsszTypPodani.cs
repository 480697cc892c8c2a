namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Typ podání v knize podání
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CsszTypPodani
    {
        RDPN1,
        RDPN3,
        PTDPN,
        HOL,
        ZOLUSU,
        ZOLOSOU,
        ZPNPUS,
        ZUSPVY
    }
}
