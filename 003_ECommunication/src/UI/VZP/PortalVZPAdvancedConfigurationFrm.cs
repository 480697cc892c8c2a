/*
 * Lets the user pick which TLS versions the portal connection may use, through three check boxes
 * mapped to SecurityProtocolType flags. The static ShowDialog fills the boxes from a ref value and
 * writes the result back only on OK.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace ECommunication.UI.VZP
{
	/// <summary>
	/// Pokročilé nastavení spojení s portálem VZP: protokoly TLS, které smí komunikace použít
	/// (nic nezaškrtnuto = výchozí protokoly systému).
	/// </summary>
	internal class PortalVZPAdvancedConfigurationFrm : FormBase
	{
		private readonly CheckBox chbTls = new CheckBox { Text = "TLS 1.0", AutoSize = true };
		private readonly CheckBox chbTls11 = new CheckBox { Text = "TLS 1.1", AutoSize = true };
		private readonly CheckBox chbTls12 = new CheckBox { Text = "TLS 1.2", AutoSize = true };

		public PortalVZPAdvancedConfigurationFrm()
		{
			Text = "Pokročilé nastavení";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			// In right-to-left flow Cancel, listed first, sits at the right edge.
			buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
			FlowLayoutPanel protocols = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
			protocols.Controls.AddRange(new Control[] { new Label { Text = "Protokoly zabezpečení spojení:", AutoSize = true }, chbTls, chbTls11, chbTls12 });
			Controls.Add(protocols);
			Controls.Add(buttons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(300, 180);
		}

		public SecurityProtocolType SecurityProtocol
		{
			get
			{
				// Starting from zero means a dialog with nothing checked returns 0, which the
				// summary treats as the system defaults; for example, checking Tls and Tls12 gives
				// 192 | 3072 = 3264.
				SecurityProtocolType result = 0;
				if (chbTls.Checked) result |= SecurityProtocolType.Tls;
				if (chbTls11.Checked) result |= SecurityProtocolType.Tls11;
				if (chbTls12.Checked) result |= SecurityProtocolType.Tls12;
				return result;
			}
			set
			{
				// Each box reflects one bit. Other flags in the value, such as Ssl3, are not shown
				// and the getter does not return them, so a value confirmed with OK keeps only
				// these three bits.
				chbTls.Checked = (value & SecurityProtocolType.Tls) != 0;
				chbTls11.Checked = (value & SecurityProtocolType.Tls11) != 0;
				chbTls12.Checked = (value & SecurityProtocolType.Tls12) != 0;
			}
		}

		/// <summary>
		/// Upraví protokoly jen po OK; po Storno zůstanou beze změny.
		/// </summary>
		public static DialogResult ShowDialog(IWin32Window owner, ref SecurityProtocolType securityProtocol)
		{
			using (PortalVZPAdvancedConfigurationFrm frm = new PortalVZPAdvancedConfigurationFrm())
			{
				frm.SecurityProtocol = securityProtocol;
				DialogResult result = frm.ShowDialog(owner);
				if (result == DialogResult.OK)
					securityProtocol = frm.SecurityProtocol;
				return result;
			}
		}
	}
}
