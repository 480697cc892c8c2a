/*
 * Operation identifiers with no explicit values.
 */
namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Funkce (operace) služeb ČSSZ; název se posílá jako SOAPAction
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CsszFunctionID
    {
        /// <summary>
        /// Values come from position, from 0 here to 29 for LpStazeni. Inserting or reordering
        /// members shifts every later number, while renaming one changes the name text the summary
        /// says is sent.
        /// </summary>
        IkreDpnTestService,
        IkreDpnVratAdresuPojistence,
        IkreDpnVratZamestnavatelePojistence,
        IkreDpnPripravPodaniRdpn1,
        IkreDpnPripravPodaniRdpn3,
        IkreDpnPripravPodaniPtdpn,
        IkreDpnPripravPodaniHol,
        IkreDpnPripravPodaniZolusu,
        IkreDpnPripravPodaniZolusou,
        IkreDpnPripravPodaniZpnpus,
        IkreDpnPripravPodaniZuspvy,
        IkreDpnVratPripadyDleIcpe,
        IkreDpnVratPripadyDleRc,
        IkreDpnVratCiziPripadyDleRc,
        IkreDpnVratPripadDleCislaRozhodnuti,
        IkreDpnVratCiziPripadDleCislaRozhodnuti,
        IkreDpnVratNeukonceneDpnDleCislaRozhodnuti,
        IkreDpnVratNeukonceneDpnDleRc,
        IkreDpnVratDetailPripadu,
        IkreDpnVratPodaniDleIcpe,
        IkreDpnVratPodaniDleRc,
        IkreDpnVratPodaniPripadu,
        IkreDpnVratDetailPodani,
        IkreDpnVratNotifikace,
        IkreDpnPotvrdNotifikace,
        IkreDpnVytvorIcpe,
        IkreDpnVratIcpe,
        IkreDpnZneplatniIcpe,
        LpPodani,
        LpStazeni
    }
}
