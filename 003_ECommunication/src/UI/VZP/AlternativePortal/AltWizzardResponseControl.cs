/*
 * Shows the final result of an alternative-portal submission when the page is activated:
 * acceptance with its submission number, or rejection with its error code, plus the response
 * protocol text and a line about the response signature. The caller sets Response and the portal's
 * signing certificate before Activate runs. The signature line is chosen in this order: unsigned,
 * no certificate to check against, verified, or failed with the exception's message.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ECommunication.UI.PVZP;
using ECommunication.VZP.AlternativePortal;

namespace ECommunication.UI.VZP.AlternativePortal
{
	/// <summary>
	/// Posledni stranka pruvodce alternativniho portalu VZP: odpoved portalu (cislo podani nebo chyba, protokol)
	/// a overeni jejiho podpisu certifikatem portalu.
	/// </summary>
	internal class AltWizzardResponseControl : WizzardBaseContentControl
	{
		private readonly Label lblResponse = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly Label lblSignature = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly TextBox txtProtocol = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

		public AltWizzardResponseControl()
		{
			// The fill box is added before the top-docked labels, so the labels claim the top edge
			// first and the protocol box takes what remains; lblResponse, added after
			// lblSignature, ends up above it.
			Controls.Add(txtProtocol);
			Controls.Add(lblSignature);
			Controls.Add(lblResponse);
			Controls.Add(WizzardButtons.Create(WizzardButtons.New("Dokončit", (s, e) => OnNext(EventArgs.Empty))));
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Response Response { get; set; }

		/// <summary>
		/// Certifikat, kterym portal podepisuje odpovedi.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public X509Certificate2 TrustedSignatureCertificate { get; set; }

		public override void Activate()
		{
			// Without a response nothing is rewritten, so the labels keep whatever an earlier
			// activation put there.
			if (Response == null)
				return;
			lblResponse.Text = Response.Success
				? string.Format("Podání bylo přijato, číslo podání {0}.", Response.SubmissionId)
				: string.Format("Portál podání odmítl, kód {0}.", Response.ErrorCode);
			txtProtocol.Text = Response.PlainText;
			if (!Response.IsSigned)
				lblSignature.Text = "Odpověď není podepsána.";
			else if (TrustedSignatureCertificate == null)
				lblSignature.Text = "Podpis odpovědi nelze ověřit: chybí certifikát portálu.";
			else
			{
				try
				{
					// A throw here or while reading the certificate name ends in the catch and is
					// reported as an invalid signature.
					Response.VerifySignature(TrustedSignatureCertificate, true);
					lblSignature.Text = "Podpis odpovědi je platný (" + TrustedSignatureCertificate.GetNameInfo(X509NameType.SimpleName, false) + ").";
				}
				catch (Exception ex)
				{
					lblSignature.Text = "Podpis odpovědi je neplatný: " + ex.Message;
				}
			}
		}
	}
}
