/*
 * Configuration dialog for one insurance company on PortalZP; it hands the base dialog the portal
 * entry for HicCode, creating it when missing, or null when there are no settings.
 */
using ECommunication.PortalZP;

namespace ECommunication.UI.PortalZP
{
    /// <summary>
    /// Nastaveni pojistovny na PortalZP.
    /// </summary>
    internal class ZPConfigurationForPortalZPFrm : ZPConfigurationFrm
    {
        public PortalZpSettings PortalZPSettings { get; set; }

        protected override object GetPortalSpecificSettings()
        {
            return PortalZPSettings == null ? null : PortalZPSettings.GetOrCreateSpecificPortalSettings(HicCode);
        }
    }
}
