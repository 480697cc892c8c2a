/*
 * Gives the base configuration form this insurer's VZP portal settings, fetched or created for
 * HicCode; with PortalVZPSettings unset, the portal tab is hidden.
 */
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
    /// <summary>
    /// Nastaveni pojistovny na portalu VZP.
    /// </summary>
    internal class ZPConfigurationForPortalVZPFrm : ZPConfigurationFrm
    {
        public PortalVzpSettings PortalVZPSettings { get; set; }

        protected override object GetPortalSpecificSettings()
        {
            return PortalVZPSettings == null ? null : PortalVZPSettings.GetOrCreateSpecificPortalSettings(HicCode);
        }
    }
}
