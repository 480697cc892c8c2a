/*
 * Returns the portal-specific settings entry for the insurer code being edited. It looks the entry
 * up in the SOLBEDEX XML settings; if none exists, it creates one and adds it to the list, so
 * later edits go into the shared settings object.
 */
using ECommunication.SOLBEDEX;
using ECommunication.SOLBEDEX.SettingsXML;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Nastaveni pojistovny na portalu SOLBEDEX.
    /// </summary>
    internal class ZPConfigurationForPortalSOLBEDEXFrm : ZPConfigurationFrm
    {
        public PortalSolbedexSettings PortalSOLBEDEXSettings { get; set; }

        protected override object GetPortalSpecificSettings()
        {
            // With no portal settings assigned there is nothing to edit, and null is returned.
            if (PortalSOLBEDEXSettings == null)
                return null;
            XmlPortalSolbedexSpecificSettings settings = PortalSOLBEDEXSettings.XmlSettings.FindSpecificSettings(HicCode);
            if (settings == null)
            {
                settings = new XmlPortalSolbedexSpecificSettings { Code = HicCode };
                PortalSOLBEDEXSettings.XmlSettings.SpecificPortalSettings.Add(settings);
            }
            return settings;
        }
    }
}
