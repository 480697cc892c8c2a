using ECommunication.SOLBEDEX;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Posledni stranka pruvodce SOLBEDEX: vysledek podani podle odpovedi portalu.
    /// </summary>
    internal class WizzardResponseControl : ECommunication.UI.PVZP.WizzardResponseControl<PortalSolbedexResponse>
    {
    }
}
