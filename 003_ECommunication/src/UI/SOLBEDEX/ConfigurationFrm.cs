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
                // the wizard holds the portal's settings only; the common part of the dialog is not kept
                frm.CommonSettings = new CommonSettings();
                return frm.ShowDialog(dlgOwner);
            }
        }
    }
}
