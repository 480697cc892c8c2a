using System;
using System.Windows.Forms;
using ECommunication.PortalZP;

namespace ECommunication.UI.PortalZP
{
	/// <summary>
	/// Nastaveni PortalZP jedne pojistovny z pruvodce odeslanim.
	/// </summary>
	internal static class ConfigurationFrm
	{
		public static DialogResult ShowDialog(IWin32Window dlgOwner, PortalZpSettings settings, string hicCode)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");
			if (string.IsNullOrEmpty(hicCode))
				throw new ArgumentNullException("hicCode");
			using (ZPConfigurationForPortalZPFrm frm = new ZPConfigurationForPortalZPFrm())
			{
				frm.HicCode = hicCode;
				frm.PortalZPSettings = settings;
				// the wizard holds the portal's settings only; the common part of the dialog is not kept
				frm.CommonSettings = new CommonSettings();
				return frm.ShowDialog(dlgOwner);
			}
		}
	}
}
