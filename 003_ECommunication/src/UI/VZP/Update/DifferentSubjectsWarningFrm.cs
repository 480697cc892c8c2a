/*
 * Asks the user to confirm registering new certificates whose subject or issuer differs from the
 * old ones. The static ShowDialog builds the private form, shows it modally and disposes it, then
 * returns the DialogResult of the chosen button.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace ECommunication.UI.VZP.Update
{
	/// <summary>
	/// Varovani pred registraci novych certifikatu, jejichz subjekt nebo vydavatel se lisi od puvodnich:
	/// ukaze nove certifikaty a UID uctu; "Ano" registraci potvrdi, "Ne" ji zrusi.
	/// </summary>
	internal class DifferentSubjectsWarningFrm : FormBase
	{
		private DifferentSubjectsWarningFrm(X509Certificate2 newAuthCertificate, X509Certificate2 newSignCertificate, string userId)
		{
			Text = Properties.Resources.INFORMATION;
			Size = new System.Drawing.Size(520, 280);
			Label lblText = new Label { Dock = DockStyle.Fill };
			// A null certificate gives an empty string from Describe, so its line is left out;
			// with both certificates null, the text holds only the heading and the question.
			lblText.Text = "Nové certifikáty mají jiný subjekt nebo vydavatele než původní. Účet B2B " + userId
				+ " pak bude používat:" + Describe("přístupový", newAuthCertificate) + Describe("podpisový", newSignCertificate)
				+ Environment.NewLine + Environment.NewLine + "Opravdu chcete nové certifikáty zaregistrovat?";
			Button btnYes = new Button { Text = "Ano", DialogResult = DialogResult.Yes };
			Button btnNo = new Button { Text = "Ne", DialogResult = DialogResult.No };
			FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			// With right-to-left flow the first-added No button sits rightmost, so Yes appears to
			// its left.
			pnlButtons.Controls.Add(btnNo);
			pnlButtons.Controls.Add(btnYes);
			Controls.Add(lblText);
			Controls.Add(pnlButtons);
			// Enter answers Yes and Escape answers No; closing the window by its title bar yields
			// Cancel, which is neither.
			AcceptButton = btnYes;
			CancelButton = btnNo;
		}

		private static string Describe(string purpose, X509Certificate2 certificate)
		{
			return certificate == null ? string.Empty : Environment.NewLine + " - " + purpose + ": " + certificate.Subject + " (vydal " + certificate.Issuer + ")";
		}

		public static DialogResult ShowDialog(IWin32Window owner, X509Certificate2 newAuthCertificate, X509Certificate2 newSignCertificate, string userId)
		{
			using (DifferentSubjectsWarningFrm frm = new DifferentSubjectsWarningFrm(newAuthCertificate, newSignCertificate, userId))
				return frm.ShowDialog(owner);
		}
	}
}
