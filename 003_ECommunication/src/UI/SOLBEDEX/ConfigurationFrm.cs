using System;
using System.Windows.Forms;
using ECommunication.SOLBEDEX;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Nastaveni portalu SOLBEDEX jedne pojistovny z pruvodce odeslanim.
    /// </summary>
    internal static class ConfigurationFrm
    {
        public static DialogResult ShowDialog(IWin32Window dlgOwner, PortalSolbedexSettings settings, string hicCode)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            if (string.IsNullOrEmpty(hicCode))
                throw new ArgumentNullException("hicCode");
            using (ZPConfigurationForPortalSOLBEDEXFrm frm = new ZPConfigurationForPortalSOLBEDEXFrm())
            {
                frm.HicCode = hicCode;
                frm.PortalSOLBEDEXSettings = settings;
                return frm.ShowDialog(dlgOwner);
            }
        }
    }
}
