namespace ECommunication.UI.NoPortal
{
    /// <summary>
    /// Nastaveni pojistovny bez portalu: jen export davek.
    /// </summary>
    internal class ZPConfigurationForNoPortalFrm : ZPConfigurationFrm
    {
    }
}
