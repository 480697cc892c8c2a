/*
 * Runs the wizard that sends a PortalZP request: the first step is SMS authentication or
 * certificate signing, chosen from Settings.AuthenticationType, then sending, then the response
 * page. All steps sit on one tab control with hidden tabs, and each step raises Next, Back,
 * Interrupt or Settings events that this form handles to switch pages. Request, User and the
 * provider and insurer values are passed to each step control, and the getters read them back from
 * the signing control. RefreshSettings copies the current insurer's specific settings into the
 * controls. While it runs, _refreshingSettings makes the certificate-changing handler return at
 * once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using ECommunication.PortalZP;
using ECommunication.Properties;

namespace ECommunication.UI.PortalZP {
	internal partial class WizzardForm: WizzardBaseForm2 {
		/// <summary>
		/// Starts as a fresh instance. The Settings setter replaces it and passes it only to the
		/// SMS control; the other controls get their values through RefreshSettings.
		/// </summary>
		private PortalZpSettings _settings = new PortalZpSettings();
        /// <summary>
        /// True only inside RefreshSettings. Certificates loaded from settings there are not
        /// written back or offered to other insurers by SigningControl_CertificateChanging.
        /// </summary>
        private bool _refreshingSettings = false;

		public WizzardForm() {
			InitializeComponent();
			// The tabs are hidden, so each page takes the form's colour and the wizard looks like
			// one surface.
			foreach (TabPage page in tcContent.TabPages) {
				page.BackColor = this.BackColor;
			}
		}

        /// <summary>
        /// Request must be set before the form loads. The first step is selected before the
        /// question is shown. If KDavkaEUWarning is on for this insurer and the request reports
        /// GetKDavkaEuExists, any answer other than Yes closes the form.
        /// </summary>
        protected override void AfterLoad() {
            if (Request == null) {
                throw new InvalidOperationException("At least Request must be specified");
            }
            SetSmsAuthenticationOrSigningControl();

            bool dlgResetShowAgain = false;
            if (this.Settings.GetOrCreateSpecificPortalSettings(HealthInsuranceCompanyCode).KDavkaEUWarning && Request.GetKDavkaEuExists() && DialogResult.Yes != QuestionMessageBox.ShowModal(this, string.Format(Resources.KDAVKA_EU_WARNING_0, HealthInsuranceCompanyCode) + "\r\n\r\n" + Resources.CONTINUE_QUESTION, Resources.WARNING, ref dlgResetShowAgain, false, false)) {
                this.Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);

            // Checked only when base handling did not already cancel. While signing or async
            // sending runs, every close path stays blocked, including Escape, Interrupt and the
            // response step's Next.
            if (!e.Cancel) {
				if( wizardSigningControl.IsSigning ) {
					e.Cancel = true;
				} else if(wizardSendingControl.IsAsyncProcessing ) {
					e.Cancel = true;//Disable close during sending response
				}
			}
		}

        protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);

			// Records, after closing, whether the request holds each batch kind while the user
			// turned off its sending. It reads the sending control's Request, which is the same
			// object the Request setter passed to the signing control.
			KDavkaSendingSuppressedByUser = wizardSendingControl.Request.ContainsKDavka() && !wizardSendingControl.Request.SendKDavka;
			FDavkaSendingSuppressedByUser = wizardSendingControl.Request.ContainsFDavka() && !wizardSendingControl.Request.SendFDavka;
        }

		private void ContentControl_Interrupt(object sender, EventArgs e) {
			this.Close();
		}

        public bool KDavkaSendingSuppressedByUser {
			get;
			private set;
		}

        public bool FDavkaSendingSuppressedByUser {
            get;
            private set;
        }


        /// <summary>
        /// The setter rejects null and gives the same object to the SMS, signing and sending
        /// controls. The response control gets only the Response later, in SetResponseControl.
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ECommunication.PortalZP.PortalZpRequest Request {
			get { return wizardSigningControl.Request; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				wizardSmsAuthenticationControl.Request = value;
				wizardSigningControl.Request = value;
				wizardSendingControl.Request = value;
			}
		}

		/// <summary>
		/// Same fan-out as Request, with no null check.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string User {
			get { return wizardSigningControl.User; }
			set {
				wizardSmsAuthenticationControl.User = value;
				wizardSigningControl.User = value;
				wizardSendingControl.User = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthCareProviderCode {
			get { return wizardSigningControl.HealthCareProviderCode; }
			set {
				wizardSmsAuthenticationControl.HealthCareProviderCode = value;
				wizardSigningControl.HealthCareProviderCode = value;
				wizardSendingControl.HealthCareProviderCode = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyCode {
			get { return wizardSigningControl.HealthInsuranceCompanyCode; }
			set {
				wizardSmsAuthenticationControl.HealthInsuranceCompanyCode = value;
				wizardSigningControl.HealthInsuranceCompanyCode = value;
				wizardSendingControl.HealthInsuranceCompanyCode = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyName {
			get { return wizardSigningControl.HealthInsuranceCompanyName; }
			set {
				wizardSmsAuthenticationControl.HealthInsuranceCompanyName = value;
				wizardSigningControl.HealthInsuranceCompanyName = value;
				wizardSendingControl.HealthInsuranceCompanyName = value;
			}
		}

		public ECommunication.PortalZP.PortalZpResponse Response {
			get { return wizardResponseControl.Response; }
		}


		/// <summary>
		/// Rejects null.
		/// </summary>
		public ECommunication.PortalZP.PortalZpSettings Settings {
			get { return _settings; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_settings = value;

				wizardSmsAuthenticationControl.PortalZpSettings = value;
			}
		}

		/// <summary>
		/// Called on load, after Back and after a settings change that alters the authentication
		/// type. Any enum value other than Certificate or SMS throws. RefreshSettings runs after
		/// the page switch, so the signing control is activated again if it is now shown.
		/// </summary>
		private void SetSmsAuthenticationOrSigningControl() {
			if (this.Settings.AuthenticationType == PortalZPAuthenticationType.Certificate) {
				tcContent.SelectedTab = tpSigning;
				wizardSigningControl.Activate();
			} else if (this.Settings.AuthenticationType == PortalZPAuthenticationType.SMS) {
				tcContent.SelectedTab = tpSmsAuthentication;
				wizardSmsAuthenticationControl.Activate();
			} else {
				throw new InvalidEnumArgumentException("AuthenticationType", (int)this.Settings.AuthenticationType, typeof(PortalZPAuthenticationType));
			}

			this.RefreshSettings();	
		}

		/// <summary>
		/// The ticket's login and SMS code must be on the Request before SendRequest runs.
		/// </summary>
		private void SmsAuthenticationControl_Next(object sender, EventArgs e) {
			SmsAuthenticationTicket ticket = wizardSmsAuthenticationControl.AuthenticationTicket;
			Request.SetSmsAuthenticationTicket(ticket.Login, ticket.SmsCode);

            SetSendingControl();
			wizardSendingControl.SendRequest();
		}

		/// <summary>
		/// Saves the CNG warning choice and, for this insurer only, either the chosen certificate
		/// or null, before the send starts.
		/// </summary>
		private void SigningControl_Next(object sender, System.EventArgs e) {
            this.Settings.SuppressCngProviderWarning = wizardSigningControl.SuppressCngProviderWarning;
            PortalZpSpecificSettings portalZpSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.HealthInsuranceCompanyCode);    
            if (wizardSigningControl.RememberCertificate) {
				portalZpSettings.SigningCertificateInfo = wizardSigningControl.Certificate;
			} else {
				portalZpSettings.SigningCertificateInfo = null;
			}

			SetSendingControl();
			wizardSendingControl.SendRequest();
		}

		/// <summary>
		/// Refreshing here sets the sending control's Url and ResponseSignatureCertificateURL for
		/// the current insurer before callers run SendRequest.
		/// </summary>
		private void SetSendingControl() {
			tcContent.SelectedTab = tpSending;
			wizardSendingControl.Activate();
			RefreshSettings();
        }

        private void SendingControl_Back(object sender, System.EventArgs e) {
			// A fresh id is made before returning to the first step, so a request sent again does
			// not reuse the old one.
			Request.GenerateUniqueId();
			SetSmsAuthenticationOrSigningControl();
		}

		private void SendingControl_Next(object sender, System.EventArgs e) {
			SetResponseControl();
		}

		private void SetResponseControl() {
			wizardResponseControl.Response = wizardSendingControl.Response;
			// Only a certificate that is present is passed on; otherwise the response control
			// keeps what it had.
			if (wizardSendingControl.ResponseSignatureCertificate != null) {
				wizardResponseControl.TrustedSignatureCertificate = wizardSendingControl.ResponseSignatureCertificate;
			}

			if (wizardResponseControl.Response.Success) {
				HelpParam = HelpParams.RESPONSE_PORTALZP_SUCCESS;
			} else {
				HelpParam = HelpParams.RESPONSE_PORTALZP_FAIL;
			}

			tcContent.SelectedTab = tpResponse;
			wizardResponseControl.Activate();
		}

		private void ResponseControl_Next(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Sets Cancel before closing; OnClosing can still keep the form open during signing or
		/// sending.
		/// </summary>
		private void WizardForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape) {
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// The authentication type is read before the dialog so a change can be detected
		/// afterwards. The first step is only chosen again while the user is still on it; the
		/// sending and response pages stay as they are. Errors are shown rather than thrown, and
		/// the cursor is reset after the catch.
		/// </summary>
		private void ContentControl_Settings(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				PortalZPAuthenticationType authType = this.Settings.AuthenticationType;

				if (ConfigurationFrm.ShowDialog(this, this.Settings, HealthInsuranceCompanyCode) == DialogResult.OK) {
                    RefreshSettings();
                }

                //zmena nastaveni mohla zpusobit zmenu metody overení 
				if (this.Settings.AuthenticationType != authType) {
					if (tcContent.SelectedTab == tpSmsAuthentication || tcContent.SelectedTab == tpSigning) {
                        SetSmsAuthenticationOrSigningControl();
                     }
                }
			} catch (Exception error) {
				ShowError(error);
			}
			Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The flag is cleared in finally, so a failing setter cannot leave the certificate handler
        /// switched off.
        /// </summary>
        private void RefreshSettings() {
			try {
				_refreshingSettings = true;
                wizardSigningControl.SuppressCngProviderWarning = this.Settings.SuppressCngProviderWarning;

                PortalZpSpecificSettings specSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.HealthInsuranceCompanyCode);
                wizardSigningControl.Certificate = specSettings.SigningCertificateInfo;
                if (tcContent.SelectedTab == tpSigning) {
                    wizardSigningControl.Activate();
                }

                wizardSendingControl.Url = specSettings.PortalURL;
				wizardSendingControl.ResponseSignatureCertificateURL = specSettings.ResponseSignatureCertificateURL;
				wizardSmsAuthenticationControl.RefreshSettings();
            }
			finally {
				_refreshingSettings = false;
			}
		}

		/// <summary>
		/// Runs when the user picks another certificate. It does nothing while a refresh is running
		/// or when another handler already cancelled the change.
		/// </summary>
		private void SigningControl_CertificateChanging(object sender, CertificateChangingEventArgs e) {
			if (_refreshingSettings) {
				return;
			}

			if (e.Cancel) {
				return;
			}

			// Collects the specific settings of every other supported insurer whose default portal
			// type is PortalZP. GetOrCreateSpecificPortalSettings may create entries for insurers
			// that had none.
			PortalZpSpecificSettings[] allOtherPortalZpSpecificSettings = Array.ConvertAll(
				Array.FindAll(ApplicationSettings.Instance.GetSupportedHicCodes(),
					delegate(string hic) {
						return hic != HealthInsuranceCompanyCode && ApplicationSettings.GetDefaultPortalTypeForHic(hic) == PortalType.PortalZP;
					}
				),
				delegate(string hic) {
					return this.Settings.GetOrCreateSpecificPortalSettings(hic);
				}
			);

			// Keeps those whose stored certificate matches the old one by
			// CertificateHelper.Equals. When the old certificate is null, the question text speaks
			// of insurers with no certificate.
			var settingsWithSimilarCertificate = Array.FindAll(allOtherPortalZpSpecificSettings,
				delegate(PortalZpSpecificSettings X) {
					return CertificateHelper.Equals(X.SigningCertificateInfo, e.OldCertificate);
				}
			);

			// Example: if three other insurers share the old certificate, the question shows the
			// count 3. Yes gives all three the new certificate, No changes only the current
			// insurer, and Cancel sets e.Cancel so nothing is stored.
			if (settingsWithSimilarCertificate.Length != 0) {
				string questionText;

				if (e.OldCertificate == null) {
					questionText = String.Format(Resources.OTHER_HICS_EXIST_WITH_NO_CERT_COUNT_0, settingsWithSimilarCertificate.Length);
				} else {
					questionText = String.Format(Resources.OTHER_HICS_EXIST_WITH_EQUAL_CERT_COUNT_0, settingsWithSimilarCertificate.Length);
				}

				questionText += "\r\n";
				questionText += Resources.WANT_REPLACE_CERT_FOR_ALL_THESE_HICS_QUESTION;

				DialogResult dlgResult = MessageBox.Show(this, questionText, Resources.QUESTION, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dlgResult == DialogResult.Yes) {
					Array.ForEach(settingsWithSimilarCertificate,
						delegate(PortalZpSpecificSettings X) {
							X.SigningCertificateInfo = e.NewCertificate;
						}
					);
				} else if (dlgResult == DialogResult.Cancel) {
					e.Cancel = true;
				}
			}

			// Reached on Yes, on No, or when no other insurer matched; it saves the new
			// certificate for the current insurer.
			if (!e.Cancel) {
				Settings.GetOrCreateSpecificPortalSettings(HealthInsuranceCompanyCode).SigningCertificateInfo = e.NewCertificate;
			}
		}
	}
}
