/*
 * Lets the user edit the portal settings for one insurer entry: the portal URL, the workplace
 * identifier, the user name, the password and a comment. Assigning Settings fills the child auth
 * control through RefreshData, and UpdateData validates the fields and writes them back, so
 * Settings must be set before either is used. Two buttons act on the current, unsaved field
 * values: one runs a test call to the portal on a worker thread, and the other builds an access
 * request e-mail as a draft file and opens it. A non-empty password watermark marks a password
 * stored outside these settings, and all three paths read it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;

using ECommunication.PVZP;
using System.ComponentModel;
using System.IO;

namespace ECommunication.UI.PVZP
{
	partial class ConfigurationControl : UserControl
	{
		/// <summary>
		/// The entry being edited; it is null until the Settings setter runs.
		/// </summary>
		private ECommunication.PVZP.PortalPvzpSpecificSettings _settings;

		public ConfigurationControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rejects null, so RefreshData always has an entry to read, and each assignment reloads
		/// every field from the new entry.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ECommunication.PVZP.PortalPvzpSpecificSettings Settings
		{
			get { return _settings; }
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				_settings = value;
				RefreshData();
			}
		}

		/// <summary>
		/// Forwards to the auth control; when false, RefreshData leaves the password box alone,
		/// UpdateData saves only the name, and TryCommunication asks for the password in a dialog.
		/// </summary>
		[DefaultValue(true)]
		public bool PasswordEnabled
		{
			get { return authParamsCtr.PasswordEnabled; }
			set { authParamsCtr.PasswordEnabled = value; }
		}

		/// <summary>
		/// Copies Settings into the controls; when the entry reports no stored password, the box is
		/// emptied and the watermark is set instead, which later tells UpdateData and the delete
		/// handler that a password is kept elsewhere.
		/// </summary>
		private void RefreshData()
		{
			if(this.Settings != null)
			{
				txtUrl.Text = this.Settings.PortalURL;
				string userName, password;
				bool noPwdInSettings;
				Settings.GetCredentials(out userName, out password, out noPwdInSettings);
				authParamsCtr.HcpId = Settings.HcpId;
				authParamsCtr.User = userName;
				if(authParamsCtr.PasswordEnabled)
				{
					if(noPwdInSettings)
					{
						// heslo je v alcatrazu
						authParamsCtr.Password = string.Empty;
						authParamsCtr.PasswordWatermark = Properties.Resources.PWD_SAVED_ALCATRAZ_WATERMARK;
					}
					else
					{
						authParamsCtr.Password = password;
						authParamsCtr.PasswordWatermark = string.Empty;
					}
				}
				authParamsCtr.Comment = Settings.Comment;
			}
		}

		/// <summary>
		/// Runs every check before the first assignment to Settings, so a thrown UserException
		/// leaves the entry unchanged; an empty URL skips the scheme check and is stored as empty.
		/// </summary>
		internal void UpdateData()
		{
			string url = txtUrl.Text.Trim();
			if(!string.IsNullOrEmpty(url))
			{
				// kontrola URL
				CheckUrlValidity(url);
			}

			string msg = authParamsCtr.ValidateData();
			if(!string.IsNullOrEmpty(msg))
			{
				throw new UserException(msg);
			}

			this.Settings.PortalURL = url;
			this.Settings.Comment = authParamsCtr.Comment;
			this.Settings.HcpId = authParamsCtr.HcpId;
			// With no watermark, the typed password is saved even if empty; with a watermark, a
			// typed password replaces the stored one, and an empty box updates only the name.
			if(authParamsCtr.PasswordEnabled)
			{
				if(string.IsNullOrWhiteSpace(authParamsCtr.PasswordWatermark))
				{
					// heslo není uložené v alcatrazu - uložit podle zadání
					Settings.SetCredentials(authParamsCtr.User, authParamsCtr.Password);
				}
				else if(!string.IsNullOrEmpty(authParamsCtr.Password))
				{
					// nějaké nové heslo zobrazené - uložím ho
					Settings.SetCredentials(authParamsCtr.User, authParamsCtr.Password);
				}
				else
				{
					// jméno, ale prázdné heslo - skutečně chci jen aktualizovat jméno nechat heslo (respektive žádné v alcatrazu neukládat)
					Settings.SetCredentials(authParamsCtr.User);
				}
			}
			else
			{
				// heslo tady nelze zadat - uložit jen jméno a žádné heslo neukládat
				Settings.SetCredentials(authParamsCtr.User);
			}

		}

		private void CheckUrlValidity(string url)
		{
			// kontrola URL
			string https = "https://";
			if(!url.StartsWith(https, StringComparison.InvariantCultureIgnoreCase))
			{
				// pokud spuštěno nikoli v debug režimu, dovolím už jen HTTPS adresy
				if(!ApplicationSettings.Instance.IsDebugMode)
				{
					throw new UserException(Properties.Resources.PORTAL_URL_MUST_BEGIN_WITH_HTTPS);
				}

				// HTTP je ok (nejspíš testovací prostředí)
				https = "http://";
				if(!url.StartsWith(https, StringComparison.InvariantCultureIgnoreCase))
				{
					throw new UserException(Properties.Resources.PORTAL_URL_MUST_BEGIN_WITH_HTTP_OR_HTTPS);
				}
			}

			// alespoň jeden znak za schématem
			if(url.Length <= https.Length)
			{
				throw new UserException(Properties.Resources.INVALID_PORTAL_URL);
			}
		}


		/// <summary>
		/// Asks Settings for the default URL using its HicCode and puts it in the box without
		/// validating or saving it.
		/// </summary>
		private void btnDefaultUrl_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				txtUrl.Text = this.Settings.GetDefaultUrl(this.Settings.HicCode);
			}
			catch(Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		private void btnTryCommunication_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				TryCommunication();
			}
			catch(Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Works on the values on screen, not on Settings, so a test can run before anything is
		/// saved; it checks the URL, the auth control's own validation, the workplace identifier
		/// and the user name, in that order.
		/// </summary>
		private void TryCommunication()
		{
			string url = txtUrl.Text.Trim();
			if(string.IsNullOrEmpty(url))
			{
				throw new UserException(Properties.Resources.PORTAL_URL_IS_REQUIRED);
			}
			CheckUrlValidity(url);

			string validationMsg = authParamsCtr.ValidateData();
			if(!string.IsNullOrEmpty(validationMsg))
			{
				throw new UserException(validationMsg);
			}

			string hcpId = authParamsCtr.HcpId;
			if(string.IsNullOrWhiteSpace(hcpId))
			{
				throw new UserException(Properties.Resources.HCP_ID_MUST_BE_PROVIDED);
			}

			string username = authParamsCtr.User;
			if(string.IsNullOrWhiteSpace(username))
			{
				throw new UserException(Properties.Resources.USERNAME_IS_REQUIRED);
			}

			string password = authParamsCtr.Password;
			// When the password can't be kept in settings, the dialog may change the local copy
			// through ref; Cancel ends the test with no message.
			if(!authParamsCtr.PasswordEnabled)
			{
				// v nastavení není podporováno ukládání hesla - dát možnost ho zadat (nebo potvrdit)
				Cursor origCursor = Cursor.Current;
				DialogResult dlgRes = PasswordFrm.ShowGetPwd(this, ref password);
				Cursor.Current = origCursor;
				if(dlgRes != DialogResult.OK)
				{
					// cancel - vystoupím tiše
					return;
				}
			}

			CommunicationSession session = new CommunicationSession(url);
			session.Credentials = new NetworkCredential(username, password);

			// převzetí synchronization contextu - umožní zobrazit dialog z pracovního vlákna
			WindowsFormsSynchronizationContext syncContext = new WindowsFormsSynchronizationContext();

			// Filled inside the worker delegate and read after InvokeAsyncMethod returns; it stays
			// null when the user declines the certificate, and then no message box appears.
			PortalPvzpResponse response = null;
			using(WaitingForm frm = new WaitingForm())
			{
				// v samostatném threadu vlastní komunikace
				Action workAction =
					delegate
					{
						try
						{
							response = session.VerifyCommunication(hcpId);

						}
						catch(UserWebException uwex)
						{
							// řeší se jen problém s důvěryhodností certifikátu
							if(uwex.Status != WebExceptionStatus.TrustFailure)
							{
								// Every web error except a trust failure goes on to the caller.
								throw;
							}

							// asi vlastní certifikát - nabídnout možnost ho odsouhlasit a zopakovat operaci
							bool ignoreError = false;
							syncContext.Send(
								delegate
								{
									HttpsCertificateResolverForm.ResolveProblem(frm, uwex, session.LastServerCertificate, session.Url, out ignoreError);
								}, null);

							if(ignoreError)
							{
								// odsouhlasený certifikát považovat za důvěryhodný a zkusit to znovu
								session.TrustedHttpsCertificateDigest = session.LastServerCertificate.GetCertHashString();
								response = session.VerifyCommunication(hcpId);
							}
						}
					};

				try
				{
					frm.InvokeAsyncMethod(this, workAction);

					if(response != null)
					{
						// Success means ErrorCode trims to "0", so " 0 " succeeds; ErrorText "X"
						// with code "17" shows "X (17)" with the Stop icon, and an empty ErrorText
						// falls back to a resource text.
						bool success = response.ErrorCode != null && response.ErrorCode.Trim() == "0";
						string msg = response.ErrorText;
						if(string.IsNullOrWhiteSpace(msg))
						{
							if(success)
							{
								msg = Properties.Resources.COMMUNICATION_VERIFIED_SUCCESSFULY;
							}
							else
							{
								msg = string.Format(Properties.Resources.COMMUNICATION_VERIFICATION_FAILED_WITH_CODE_0, response.ErrorCode);
							}
						}
						else if(!string.IsNullOrWhiteSpace(response.ErrorCode))
						{
							msg += string.Format(" ({0})", response.ErrorCode);
						}
						MessageBox.Show(this, msg, success ? Properties.Resources.INFORMATION : Properties.Resources.ERROR,
							MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Stop);
					}
				}
				catch(UserCancelledException ex)
				{
					// nic, pouze asi uživatel stornoval ověřování certifikátu
					Trace.WriteLine(ex);
				}
			}
		}

		private void btnCreateAccessRequest_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				SendEmailRequest();
			}
			catch(Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Writes the request as an .eml file through the SMTP pickup directory and opens it with
		/// the file's associated application, so the user can finish and send it.
		/// </summary>
		private void SendEmailRequest()
		{
			string toAddress = Properties.Resources.PVZP_ACCESS_REQUEST_EMAIL_ADDRESS;
			string ccAddress = Properties.Resources.PVZP_ACCESS_REQUEST_EMAIL_ADDRESS2;
			string subject = Properties.Resources.PVZP_ACCESS_REQUEST_EMAIL_SUBJECT;

			// podpis - zkusím vzít uživatele POU z běhového prostředí
			// pokud nemáme, zkusím přihlašovací jméno
			string name = ApplicationSettings.Instance.HcpPersonName;
			// Falls back to the login name when the application has no person name.
			if(string.IsNullOrWhiteSpace(name))
			{
				name = ApplicationSettings.Instance.UserName;
			}

			// text emailu
			string text = Properties.Resources.PVZP_ACCESS_REQUEST_EMAIL_BODY;
			text += "\r\n\r\n";
			text += string.Format(Properties.Resources.HCP_0, ApplicationSettings.Instance.UserHcpCode);
			text += "\r\n";
			// The organisation number and phone lines get an empty string, so they go out with no
			// value; the workplace line uses the identifier typed on screen, not the saved one.
			text += string.Format(Properties.Resources.ORG_NUM_0, string.Empty);
			text += "\r\n";
			text += string.Format(Properties.Resources.WORKPLACE_CODE_0, authParamsCtr.HcpId);
			text += "\r\n";
			text += string.Format(Properties.Resources.CONTACT_PHONE_0, string.Empty);
			text += "\r\n\r\n";
			text += string.Format(Properties.Resources.WITH_REGARDS_0, name);
			text += "\r\n";

			// The sender must be present for the message to be built, but its header lines are
			// removed from the file below.
			MailMessage mailMessage = new MailMessage("sender@willberemoved.com", toAddress, subject, text);
			mailMessage.CC.Add(ccAddress);

			// další nastavení pro otevření v Thunderbirdu - speciální hlavičky
			mailMessage.Headers.Add("X-Unsent", "1");
			mailMessage.Headers.Add("X-Mozilla-Draft-Info", "internal/draft; vcard=0; receipt=0; DSN=0; uuencode=0");

			// A new folder for each call, so Single() below finds only the file this Send wrote.
			string tmpFolder = Path.Combine(Path.GetTempPath(), "EML_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tmpFolder);

			// Odeslání běžnou cestou do pickup složky (externí SMTP server a přihlášení nepotřebuju, mám dost informací v hlavičkách)
			using(SmtpClient client = new SmtpClient("fakehost"))
			{
				client.UseDefaultCredentials = true;
				client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
				client.PickupDirectoryLocation = tmpFolder;
				client.Send(mailMessage);
			}

			string tmpFile = Directory.GetFiles(tmpFolder).Single();
			string emlPath = Path.Combine(tmpFolder, "cert.eml");

			// vadí mi, že obsahuje adresu odesílatele
			string[] lines = File.ReadAllLines(tmpFile);
			using(var sw = new StreamWriter(emlPath))
			{
				foreach(var line in lines)
				{
					// Drops only lines that start with these headers; the remaining lines are
					// copied in order into cert.eml, and the first file is then deleted.
					if(!line.StartsWith("X-Sender:", StringComparison.InvariantCultureIgnoreCase) && !line.StartsWith("From:", StringComparison.InvariantCultureIgnoreCase))
					{
						sw.WriteLine(line);
					}
				}
			}

			File.Delete(tmpFile);

			// otevřít v asociované aplikaci (zejména Thunderbird)
			Process.Start(emlPath);
		}

		/// <summary>
		/// Asks for confirmation only when a stored password is marked by the watermark, with No as
		/// the default, and then clears it using the name in Settings rather than the typed one;
		/// the typed password is cleared whether or not the user confirms.
		/// </summary>
		private void authParamsCtr_DeletePasswordClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if(!string.IsNullOrWhiteSpace(authParamsCtr.PasswordWatermark))
				{
					// pouze pokud tam něco je  + doptat se na potvrzení
					if(MessageBox.Show(this, Properties.Resources.SAVED_PWD_DELETE_CONFIRMATION, Properties.Resources.WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						this.Settings.SetCredentials(this.Settings.User, null);
						authParamsCtr.PasswordWatermark = string.Empty;
					}
				}

				// vymazat zadané heslo
				authParamsCtr.Password = string.Empty;
			}
			catch(Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}
	}

	partial class ConfigurationControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlUrl = new System.Windows.Forms.Panel();
			this.rcpUrl = new RoundCornerPanel();
			this.pnlUrlBottom = new System.Windows.Forms.Panel();
			this.btnDefaultUrl = new System.Windows.Forms.Button();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.lblUrl = new System.Windows.Forms.Label();
			this.authParamsCtr = new ECommunication.UI.PVZP.AuthParamsCtrl();
			this.btnTryCommunication = new System.Windows.Forms.Button();
			this.btnCreateAccessRequest = new System.Windows.Forms.Button();
			this.pnlUrl.SuspendLayout();
			this.rcpUrl.SuspendLayout();
			this.pnlUrlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlUrl
			// 
			this.pnlUrl.Controls.Add(this.rcpUrl);
			this.pnlUrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlUrl.Location = new System.Drawing.Point(0, 0);
			this.pnlUrl.Margin = new System.Windows.Forms.Padding(2);
			this.pnlUrl.Name = "pnlUrl";
			this.pnlUrl.Padding = new System.Windows.Forms.Padding(8, 12, 8, 2);
			this.pnlUrl.Size = new System.Drawing.Size(494, 90);
			this.pnlUrl.TabIndex = 0;
			// 
			// rcpUrl
			// 
			this.rcpUrl.BackColor = System.Drawing.Color.White;
			this.rcpUrl.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
			this.rcpUrl.BorderRadius = 8;
			this.rcpUrl.Controls.Add(this.pnlUrlBottom);
			this.rcpUrl.Controls.Add(this.lblUrl);
			this.rcpUrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcpUrl.Location = new System.Drawing.Point(8, 12);
			this.rcpUrl.Margin = new System.Windows.Forms.Padding(2);
			this.rcpUrl.Name = "rcpUrl";
			this.rcpUrl.Padding = new System.Windows.Forms.Padding(7);
			this.rcpUrl.Size = new System.Drawing.Size(478, 76);
			this.rcpUrl.TabIndex = 0;
			// 
			// pnlUrlBottom
			// 
			this.pnlUrlBottom.Controls.Add(this.btnDefaultUrl);
			this.pnlUrlBottom.Controls.Add(this.txtUrl);
			this.pnlUrlBottom.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlUrlBottom.Location = new System.Drawing.Point(7, 30);
			this.pnlUrlBottom.Margin = new System.Windows.Forms.Padding(2);
			this.pnlUrlBottom.Name = "pnlUrlBottom";
			this.pnlUrlBottom.Size = new System.Drawing.Size(464, 35);
			this.pnlUrlBottom.TabIndex = 1;
			// 
			// btnDefaultUrl
			// 
			this.btnDefaultUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDefaultUrl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDefaultUrl.Location = new System.Drawing.Point(392, 3);
			this.btnDefaultUrl.Margin = new System.Windows.Forms.Padding(2);
			this.btnDefaultUrl.Name = "btnDefaultUrl";
			this.btnDefaultUrl.Size = new System.Drawing.Size(72, 24);
			this.btnDefaultUrl.TabIndex = 1;
			this.btnDefaultUrl.Text = "&Výchozí";
			this.btnDefaultUrl.UseVisualStyleBackColor = true;
			this.btnDefaultUrl.Click += new System.EventHandler(this.btnDefaultUrl_Click);
			// 
			// txtUrl
			// 
			this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtUrl.Location = new System.Drawing.Point(2, 6);
			this.txtUrl.Margin = new System.Windows.Forms.Padding(2);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(386, 20);
			this.txtUrl.TabIndex = 0;
			// 
			// lblUrl
			// 
			this.lblUrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblUrl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblUrl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
			this.lblUrl.Location = new System.Drawing.Point(7, 7);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
			this.lblUrl.Size = new System.Drawing.Size(464, 23);
			this.lblUrl.TabIndex = 0;
			this.lblUrl.Text = "URL adresa portálu:";
			// 
			// authParamsCtr
			// 
			this.authParamsCtr.AutoScroll = true;
			this.authParamsCtr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.authParamsCtr.Dock = System.Windows.Forms.DockStyle.Top;
			this.authParamsCtr.Location = new System.Drawing.Point(0, 90);
			this.authParamsCtr.Margin = new System.Windows.Forms.Padding(0);
			this.authParamsCtr.Name = "authParamsCtr";
			this.authParamsCtr.Padding = new System.Windows.Forms.Padding(8, 12, 8, 2);
			this.authParamsCtr.PasswordEnabled = false;
			this.authParamsCtr.Size = new System.Drawing.Size(494, 155);
			this.authParamsCtr.TabIndex = 1;
			this.authParamsCtr.DeletePasswordClicked += new System.ComponentModel.CancelEventHandler(this.authParamsCtr_DeletePasswordClicked);
			// 
			// btnTryCommunication
			// 
			this.btnTryCommunication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTryCommunication.Location = new System.Drawing.Point(304, 248);
			this.btnTryCommunication.Name = "btnTryCommunication";
			this.btnTryCommunication.Size = new System.Drawing.Size(175, 26);
			this.btnTryCommunication.TabIndex = 3;
			this.btnTryCommunication.Text = "Ověřit &komunikaci z modulu";
			this.btnTryCommunication.UseVisualStyleBackColor = true;
			this.btnTryCommunication.Click += new System.EventHandler(this.btnTryCommunication_Click);
			// 
			// btnCreateAccessRequest
			// 
			this.btnCreateAccessRequest.Location = new System.Drawing.Point(15, 248);
			this.btnCreateAccessRequest.Name = "btnCreateAccessRequest";
			this.btnCreateAccessRequest.Size = new System.Drawing.Size(175, 26);
			this.btnCreateAccessRequest.TabIndex = 2;
			this.btnCreateAccessRequest.Text = "Zažádat o přístupové údaje";
			this.btnCreateAccessRequest.UseVisualStyleBackColor = true;
			this.btnCreateAccessRequest.Click += new System.EventHandler(this.btnCreateAccessRequest_Click);
			// 
			// ConfigurationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.Controls.Add(this.btnCreateAccessRequest);
			this.Controls.Add(this.btnTryCommunication);
			this.Controls.Add(this.authParamsCtr);
			this.Controls.Add(this.pnlUrl);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "ConfigurationControl";
			this.Size = new System.Drawing.Size(494, 285);
			this.pnlUrl.ResumeLayout(false);
			this.rcpUrl.ResumeLayout(false);
			this.pnlUrlBottom.ResumeLayout(false);
			this.pnlUrlBottom.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel pnlUrl;
		private RoundCornerPanel rcpUrl;
		private System.Windows.Forms.Panel pnlUrlBottom;
		private System.Windows.Forms.Button btnDefaultUrl;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Label lblUrl;
		/// <summary>
		/// Holds the HCP id, user, password, watermark and comment fields that every method here
		/// reads and writes.
		/// </summary>
		private ECommunication.UI.PVZP.AuthParamsCtrl authParamsCtr;
		private System.Windows.Forms.Button btnTryCommunication;
		private System.Windows.Forms.Button btnCreateAccessRequest;
	}
}
