/*
 * Edits the B2B settings of one insurer, selected by HicCode, in a dialog that works on a copy.
 * The static ShowDialog clones the settings through an XML round trip. The property grid and both
 * wizards change only that copy, and the copy is written back into the caller's object only when
 * the dialog ends with OK. The certificate label is rebuilt from the copy after load and after the
 * registration wizard, which stores the new certificates into the copy when the portal reports
 * success.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using valvivex.lib.Certificates;
using ECommunication.UI.VZP.Update;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
	/// <summary>
	/// Nastaveni B2B VZP jedne pojistovny (adresa, verze sluzeb, certifikaty, UID); odtud se spousti
	/// aktivace protokolu SOAP na uctu B2B a registrace novych certifikatu. Upravuje se kopie
	/// nastaveni, ktera se do nastaveni zapise jen pri OK.
	/// </summary>
	internal class ConfigurationFrm : FormBase
	{
		private readonly PropertyGrid portalGrid = new PropertyGrid { Dock = DockStyle.Fill };
		private readonly Label lblCertificates = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly Button btnActivation = new Button { Text = "Aktivace protokolu SOAP...", AutoSize = true };
		private readonly Button btnCertUpdate = new Button { Text = "Registrace nových certifikátů...", AutoSize = true };
		private readonly Button btnOK = new Button { Text = Properties.Resources.BUTTON_OK, DialogResult = DialogResult.OK };
		private readonly Button btnCancel = new Button { Text = Properties.Resources.CANCEL, DialogResult = DialogResult.Cancel };
		/// <summary>
		/// The copy under edit; ShowDialog assigns it before the form is shown, and AfterLoad,
		/// ShowCertificates and both button handlers read it.
		/// </summary>
		private PortalVzpSettings _settings;

		/// <summary>
		/// Private, so the form is created only through ShowDialog, which supplies HicCode and the
		/// settings copy.
		/// </summary>
		private ConfigurationFrm()
		{
			Size = new System.Drawing.Size(560, 460);
			FlowLayoutPanel pnlWizzards = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
			pnlWizzards.Controls.Add(btnActivation);
			pnlWizzards.Controls.Add(btnCertUpdate);
			// Right-to-left flow puts Cancel, added first, at the right edge, with OK to its left.
			FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			pnlButtons.Controls.Add(btnCancel);
			pnlButtons.Controls.Add(btnOK);
			Controls.Add(portalGrid);
			Controls.Add(lblCertificates);
			Controls.Add(pnlWizzards);
			Controls.Add(pnlButtons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			btnActivation.Click += btnActivation_Click;
			btnCertUpdate.Click += btnCertUpdate_Click;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HicCode { get; set; }

		protected override void AfterLoad()
		{
			Text = string.Format(Properties.Resources.ZP_CONFIGURATION_CAPTION_0, HicCode);
			// The grid edits the insurer-specific object inside the copy directly, so grid changes
			// land in the copy.
			portalGrid.SelectedObject = _settings.GetOrCreateSpecificPortalSettings(HicCode);
			ShowCertificates();
		}

		/// <summary>
		/// Certifikaty pojistovny z nastaveni (podpisovy a pristupovy).
		/// </summary>
		private void ShowCertificates()
		{
			PortalVzpSpecificSettings spSettings = _settings.GetOrCreateSpecificPortalSettings(HicCode);
			lblCertificates.Text = "Podpisový certifikát: " + CertificateText(spSettings.SigningCertificateInfo)
				+ "\nPřístupový certifikát: " + CertificateText(spSettings.AuthenticationCertificateInfo);
		}

		private static string CertificateText(ICertificateInfo info)
		{
			// A null info means no certificate is set and shows the resource text; otherwise the
			// issuer and the serial number are joined with their resource labels.
			return info == null ? Properties.Resources.NO_CERTIFICATE_SELECTED
				: Properties.Resources.ISSUER_CN_ + ' ' + info.Issuer + ", " + Properties.Resources.SERIAL_NUMBER_ + ' ' + info.SerialNumber;
		}

		private void btnActivation_Click(object sender, EventArgs e)
		{
			try
			{
				ActivationWizzardForm.RunWizzard(HicCode, _settings, this);
				// Refresh redraws the grid so values the wizard changed in the copy become
				// visible.
				portalGrid.Refresh();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		private void btnCertUpdate_Click(object sender, EventArgs e)
		{
			try
			{
				ICertificateInfo newAuthCertificate, newSignCertificate;
				bool differentSubjectOrIssuer;
				IPortalVzpSubmissionSoapResponse response = CertUpdateWizzardForm.RunWizard(this, _settings, HicCode,
					ApplicationSettings.Instance.Persistor, ApplicationSettings.Instance.UserHcpCode, ApplicationSettings.Instance.UserName,
					ApplicationSettings.Instance.UserName, out newAuthCertificate, out newSignCertificate, out differentSubjectOrIssuer);
				// prijate nove certifikaty se dale pouzivaji pro odesilani
				if (response != null && response.Success)
				{
					// New certificates are stored only on a successful response, and each only
					// when the wizard returned it, so a null keeps the current certificate.
					PortalVzpSpecificSettings spSettings = _settings.GetOrCreateSpecificPortalSettings(HicCode);
					if (newAuthCertificate != null)
						spSettings.AuthenticationCertificateInfo = newAuthCertificate;
					if (newSignCertificate != null)
						spSettings.SigningCertificateInfo = newSignCertificate;
				}
				// Runs even when nothing was stored, so the grid and the label match the copy
				// after every wizard run.
				portalGrid.Refresh();
				ShowCertificates();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// Zobrazi nastaveni pojistovny; pri OK prepise nastaveni upravenou kopii.
		/// </summary>
		public static DialogResult ShowDialog(IWin32Window dlgOwner, PortalVzpSettings settings, string hicCode, bool oldB2BUsed)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");
			if (string.IsNullOrEmpty(hicCode))
				throw new ArgumentNullException("hicCode");
			// Serializing to XML and loading into a fresh object yields an independent copy; on
			// Cancel that copy is simply dropped.
			PortalVzpSettings copy = new PortalVzpSettings();
			copy.FromXml(settings.ToXml());
			using (ConfigurationFrm frm = new ConfigurationFrm())
			{
				frm.HicCode = hicCode;
				frm._settings = copy;
				// aktivace SOAP prevadi ucet ze stare komunikace B2B
				frm.btnActivation.Visible = oldB2BUsed;
				DialogResult result = frm.ShowDialog(dlgOwner);
				if (result == DialogResult.OK)
					settings.FromXml(copy.ToXml());
				return result;
			}
		}
	}
}
