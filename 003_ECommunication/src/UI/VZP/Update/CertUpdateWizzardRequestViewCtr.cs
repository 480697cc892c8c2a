/*
 * Collects the input for a certificate registration request: the current signing certificate that
 * signs the request, the new signing and access certificates, and the B2B account UID. Each
 * property forwards to its picker or text box. Values set before the page is shown appear in it,
 * and the user's changes are read back through the same properties. The page itself only raises
 * Next or Back.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using valvivex.lib.Certificates;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.VZP.Update
{
	/// <summary>
	/// Stranka pruvodce registraci novych certifikatu B2B: puvodni podpisovy certifikat (jim se zadost
	/// podepise), novy podpisovy a novy pristupovy certifikat a UID uctu; "Podepsat a odeslat" jde dal (Next),
	/// "Zpět" se vrati ke stazeni zprav (Back).
	/// </summary>
	internal class CertUpdateWizzardRequestViewCtr : WizzardBaseContentControl
	{
		private readonly CertificatePickerCtr cpOrgSigning = new CertificatePickerCtr { Dock = DockStyle.Top, CertificatePurpose = "Původní podpisový certifikát" };
		private readonly CertificatePickerCtr cpNewSigning = new CertificatePickerCtr { Dock = DockStyle.Top, CertificatePurpose = "Nový podpisový certifikát" };
		private readonly CertificatePickerCtr cpNewAuthentication = new CertificatePickerCtr { Dock = DockStyle.Top, CertificatePurpose = "Nový přístupový certifikát" };
		private readonly TextBox txtUID = new TextBox { Dock = DockStyle.Top };

		public CertUpdateWizzardRequestViewCtr()
		{
			// All rows dock to the top, and the control added last is docked first. Adding the
			// rows in reverse therefore puts the original signing picker at the top and the UID
			// box at the bottom.
			Panel pnlScroll = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
			pnlScroll.Controls.Add(txtUID);
			pnlScroll.Controls.Add(new Label { Dock = DockStyle.Top, AutoSize = true, Text = "Uživatelské ID (UID) účtu B2B:" });
			pnlScroll.Controls.Add(cpNewAuthentication);
			pnlScroll.Controls.Add(cpNewSigning);
			pnlScroll.Controls.Add(cpOrgSigning);
			Controls.Add(pnlScroll);
			Controls.Add(WizzardButtons.Create(WizzardButtons.New("Podepsat a odeslat &>", (s, e) => OnNext(EventArgs.Empty)),
				WizzardButtons.New("&< Zpět", (s, e) => OnBack(EventArgs.Empty))));
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICertificateInfo OrgSigningCertificate
		{
			get { return cpOrgSigning.Certificate; }
			set { cpOrgSigning.Certificate = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICertificateInfo NewSigningCertificate
		{
			get { return cpNewSigning.Certificate; }
			set { cpNewSigning.Certificate = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICertificateInfo NewAuthenticationCertificate
		{
			get { return cpNewAuthentication.Certificate; }
			set { cpNewAuthentication.Certificate = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string UserID
		{
			// Returns the text as typed, so an empty box gives an empty string, not null.
			get { return txtUID.Text; }
			set { txtUID.Text = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SecurityProtocolType SecurityProtocol { get; set; }
	}
}
