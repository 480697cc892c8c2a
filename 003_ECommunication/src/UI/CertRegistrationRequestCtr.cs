/*
 * A user control with a heading and two certificate pickers, one for the signing certificate and
 * one for the access certificate. Their texts, visibility and certificates are exposed as
 * properties. The designer writes the texts only when they differ from the values captured right
 * after InitializeComponent. GetHtmlBodyForPrint turns each certificate that is set into an HTML
 * block for a printed receipt.
 */
using System.ComponentModel;
using System.Windows.Forms;
using valvivex.lib.Certificates;

namespace ECommunication.UI
{
	internal partial class CertRegistrationRequestCtr : UserControl
	{
		/// <summary>
		/// These three fields hold the designer-set texts. The ShouldSerialize methods compare
		/// against them and the Reset methods restore them.
		/// </summary>
		private string _defaultCaptionText;
		private string _defaultAuthCertText;
		private string _defaultSignCertText;
		/// <summary>
		/// Stored separately because a control's Visible getter returns false while any parent is
		/// hidden. The field keeps the value that was actually set.
		/// </summary>
		private bool _authCertVisible = true;
		private bool _signCertVisible = true;

		//---------------------------------------------------------------------

		public CertRegistrationRequestCtr()
		{
			InitializeComponent();

			// This must run after InitializeComponent, or the defaults would be the pickers'
			// pre-designer texts.
			_defaultCaptionText = CaptionText;
			_defaultAuthCertText = AuthCertText;
			_defaultSignCertText = SignCertText;
		}

		//---------------------------------------------------------------------

		[Category("Behavior")]
		public string CaptionText
		{
			get { return labText.Text; }
			// A null caption is stored as an empty string.
			set { labText.Text = value ?? string.Empty; }
		}

		//---------------------------------------------------------------------

		protected virtual bool ShouldSerializeCaptionText()
		{
			// The text is serialized only when it differs from the captured default, and
			// ResetCaptionText restores that default.
			return CaptionText != _defaultCaptionText;
		}

		//---------------------------------------------------------------------

		protected virtual void ResetCaptionText()
		{
			CaptionText = _defaultCaptionText;
		}

		//---------------------------------------------------------------------

		[Category("Behavior")]
		public string AuthCertText
		{
			get { return cpAuthCertificate.CertificatePurpose; }
			set { cpAuthCertificate.CertificatePurpose = value; }
		}

		//---------------------------------------------------------------------

		protected virtual bool ShouldSerializeAuthCertText()
		{
			// Uses the same rule as the caption, applied to the access picker's purpose text.
			return AuthCertText != _defaultAuthCertText;
		}

		//---------------------------------------------------------------------

		protected virtual void ResetAuthCertText()
		{
			AuthCertText = _defaultAuthCertText;
		}

		//---------------------------------------------------------------------

		[Category("Behavior")]
		public string SignCertText
		{
			get { return cpSignCertificate.CertificatePurpose; }
			set { cpSignCertificate.CertificatePurpose = value; }
		}

		//---------------------------------------------------------------------

		protected virtual bool ShouldSerializeSignCertText()
		{
			// Uses the same rule, applied to the signing picker's purpose text.
			return SignCertText != _defaultSignCertText; ;
		}

		//---------------------------------------------------------------------

		protected virtual void ResetSignCertText()
		{
			SignCertText = _defaultSignCertText;
		}

		//---------------------------------------------------------------------

		[Category("Behavior")]
		[DefaultValue(true)]
		public bool AuthCertVisible
		{
			// Returns the stored flag, which is unaffected by whether the parent is shown.
			get { return _authCertVisible; }
			set
			{
				_authCertVisible = value;
				cpAuthCertificate.Visible = value;
			}
		}

		//---------------------------------------------------------------------

		[Category("Behavior")]
		[DefaultValue(true)]
		public bool SignCertVisible
		{
			get { return _signCertVisible; }
			set
			{
				_signCertVisible = value;
				cpSignCertificate.Visible = value;
			}
		}

		//---------------------------------------------------------------------

		[Category("Data")]
		[DefaultValue(null)]
		public ICertificateInfo AuthCertificate
		{
			// The certificate lives in the picker. Null means none is chosen, and no block is
			// printed for it.
			get { return cpAuthCertificate.Certificate; }
			set { cpAuthCertificate.Certificate = value; }
		}

		//---------------------------------------------------------------------

		[Category("Data")]
		[DefaultValue(null)]
		public ICertificateInfo SignCertificate
		{
			get { return cpSignCertificate.Certificate; }
			set { cpSignCertificate.Certificate = value; }

		}

		//---------------------------------------------------------------------

		/// <summary>Vrací HTML kód žádosti o registraci zvolených certifikátů určeného pro tisk dokladu</summary>
		public string GetHtmlBodyForPrint()
		{
			// Returns an empty string when neither certificate is set.
			string sResult = string.Empty;

			if (AuthCertificate != null)
			{
				// Up to three info lines are printed. Missing lines are passed as null, which
				// string.Format renders as empty cells.
				string[] arrInfoLines = cpAuthCertificate.GetInfoTextLines();
				// The access block comes first. Each block is preceded by two CRLF pairs and
				// headed by the picker's purpose text.
				sResult += "\r\n\r\n" + string.Format(@"
	<h3>{0}</h3>
	<table style=""width:100%;"">
		<tr><td><strong>{1}</strong></td></tr>
		<tr><td><strong>{2}</strong></td></tr>
		<tr><td><strong>{3}</strong></td></tr>
	</table>", cpAuthCertificate.CertificatePurpose,
	  arrInfoLines.Length > 0 ? arrInfoLines[0] : null,
	  arrInfoLines.Length > 1 ? arrInfoLines[1] : null,
	  arrInfoLines.Length > 2 ? arrInfoLines[2] : null);
			}

			// The signing block follows in the same layout.
			if (SignCertificate != null)
			{
				string[] arrInfoLines = cpSignCertificate.GetInfoTextLines();
				sResult += "\r\n\r\n" + string.Format(@"
	<h3>{0}</h3>
	<table style=""width:100%;"">
		<tr><td><strong>{1}</strong></td></tr>
		<tr><td><strong>{2}</strong></td></tr>
		<tr><td><strong>{3}</strong></td></tr>
	</table>", cpSignCertificate.CertificatePurpose,
	  arrInfoLines.Length > 0 ? arrInfoLines[0] : null,
	  arrInfoLines.Length > 1 ? arrInfoLines[1] : null,
	  arrInfoLines.Length > 2 ? arrInfoLines[2] : null);
			}

			return sResult;
		}
	}
}
