/*
 * Provides the settings panel for the timestamp service. The XmlTimeStamp setter loads a timestamp
 * configuration into the text boxes, the checkbox and the serial label, and OnValidated writes the
 * edited state back into that same object. While the qualified timestamp option is checked, the
 * URL and credential boxes are locked. In that state the user activates or deactivates the signing
 * certificate's subject serial number through one of two services: the token service when
 * ControllerQtsWithToken.ServiceIsImplemented is true, otherwise the license-key service.
 * SetEnabled and ShowImage run again after each of these actions to pick the visible button and
 * the tick or cross icon. Until the owner sets the parameter, controller and certificate objects,
 * the default instances created with the control are used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using EDokument.Tools.Certifikaty;
using EDokument.Tools.UI.Common;
using EDokument.Configuration.XML;

using EDokument.Tools;


namespace EDokument.Configuration
{


    public class ConfControlTimeStamp : UserControl
    {
        /// <summary>
        /// One tooltip serves both lblQtsWithToken and pictureCross; ShowImage replaces the tip
        /// text each time it runs, and an empty string clears the token label's tip.
        /// </summary>
        ToolTip toolTip = new ToolTip();


        #region Designer controls
        private IContainer components;

        private RoundCornerPanel pnlMain;

        private Label lblTSA;
        private Panel pnlTSA;

        private Label lblURL;
        private TextBox txtPassword;
        private Button btnDefaultUrl;
        private TextBox txtUrl;
        private Label lblPassword;
        private TextBox txtLogin;
        private Label lblLogin;
        private Button btnAktSN;
        private Button btnDeaktSN;
        private Label lblSerialSN;
        private PictureBox pictureCross;
        private PictureBox pictureOK;
        private CheckBox chbTSValvivex;
        private Label lblQtsWithToken;

        #endregion

        /// <summary>
        /// Record of the license key and SAP ID that were current when the displayed serial number
        /// was activated. They are loaded from XmlTimeStamp or taken from Parametry on a successful
        /// activation, and cleared on a successful deactivation. ShowImage compares them with the
        /// current Parametry to detect an activation made under another license.
        /// </summary>
        private string licenseKeyQTS="";
        private string sapID="";

        /// <summary>
        /// These are default instances until the internal setters below replace them; only the
        /// reference is stored, so later changes the owner makes to a passed object are seen by the
        /// handlers here.
        /// </summary>
        Parametry parametry = new Parametry();
        ParametryQtsWithToken parametryQtsWithToken = new ParametryQtsWithToken();
        ControllerQtsWithToken controllerQtsWithToken = new ControllerQtsWithToken();


        /// <summary>
        /// Supplies the issuer, serial number and thumbprint that both activation and ShowImage use
        /// to look the signing certificate up in the personal store.
        /// </summary>
        private XmlSigningCertificate xmlSigningCertificate = new XmlSigningCertificate();

        private XmlTimeStamp xmlTimeStamp = new XmlTimeStamp();

        public ConfControlTimeStamp()
        {


            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The default-URL button is hidden and the URL box is widened to end at the button's
            // right edge; with the designer values 279 + 72 - 6 the new width is 345.
            this.btnDefaultUrl.Visible = false;
            this.txtUrl.Width = this.btnDefaultUrl.Left + this.btnDefaultUrl.Width - this.txtUrl.Left;


        }

        #region Private interface

		/// <summary>
		/// Konfigurace TimeStamp služby.
		/// </summary>
        internal Parametry Parametry
		{
            set { this.parametry = value; }
		}

        internal ParametryQtsWithToken ParametryQtsWithToken
        {
            set { this.parametryQtsWithToken = value; }
        }

        internal ControllerQtsWithToken ControllerQtsWithToken
        {
            set { this.controllerQtsWithToken = value; }
        }



        /// <summary>
        /// Konfigurace Podepisovacího certifikátu
        /// </summary>
        internal XmlSigningCertificate XmlSigningCertificate
		{
            set { this.xmlSigningCertificate = value; }
		}


        /// <summary>
        /// Konfigurace TimeStamp služby
        /// </summary>
        internal XmlTimeStamp XmlTimeStamp
        {
            // Returns the object last assigned, which OnValidated updates in place, so the caller
            // reads the edited values back from the same instance it passed in.
            get { return this.xmlTimeStamp; }
            set 
            { 
                this.xmlTimeStamp = value;
                this.txtUrl.Text = value.Url;
                this.txtLogin.Text = value.Login;
                this.txtPassword.Text = value.Password;

                // Setting Checked raises CheckedChanged only when the value changes, and that
                // handler, with its possible message boxes, SetEnabled and ShowImage, runs before
                // the serial label and license fields below are assigned.
                this.chbTSValvivex.Checked = value.ValvivexQts;
                this.lblSerialSN.Text = value.ValvivexQtsSubject;
                this.licenseKeyQTS = value.LicenseKeyQTS;
                this.sapID = value.SapID;
            }
        }


        /// <summary>
        /// Runs after the control passes validation. The serial number is extracted again from the
        /// subject text, so it is null when the label is empty or has no SERIALNUMBER entry.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            
            this.xmlTimeStamp.Url = this.txtUrl.Text;
            this.xmlTimeStamp.Login = this.txtLogin.Text;
            this.xmlTimeStamp.Password = this.txtPassword.Text;

            this.xmlTimeStamp.ValvivexQts = this.chbTSValvivex.Checked;
            this.xmlTimeStamp.ValvivexQtsSubject = this.lblSerialSN.Text;
            this.xmlTimeStamp.ValvivexQtsSubjectSN = this.getSubjectSerialNumber(this.lblSerialSN.Text);
            this.xmlTimeStamp.LicenseKeyQTS = this.licenseKeyQTS;
            this.xmlTimeStamp.SapID = this.sapID;
        }


        /// <summary>
        /// Refills URL, login and password from a newly constructed XmlTimeStamp, so the defaults
        /// are whatever its constructor sets; an exception is shown to the user and, since the
        /// catch does not rethrow, the cursor is restored in both cases.
        /// </summary>
        private void btnDefaultUrl_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlTimeStamp xmlTS = new XmlTimeStamp();

                this.txtUrl.Text = xmlTS.Url;
                this.txtLogin.Text = xmlTS.Login;
                this.txtPassword.Text = xmlTS.Password;
            }
            catch (Exception ex)
            {
                FormBase.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Only switching the option on is checked. With the token service, a missing token license
        /// only warns about demo mode and leaves the box checked. Without that service, an empty
        /// license key shows an error and unchecks the box. That nested change reruns this handler
        /// on the unchecked path first, so SetEnabled and ShowImage then run twice.
        /// </summary>
        private void chbTSValvivex_CheckedChanged(object sender, EventArgs e)
        {

            if (this.chbTSValvivex.Checked)
            {
                if (controllerQtsWithToken.ServiceIsImplemented)
                {
                    if (!controllerQtsWithToken.LicenseExist)
                    {
                        MessageBox.Show("Vaše instalace nemá povolené rozšíření o 'VALVIVEX časová razítka'. V demo režimu je pro Vás možné vydat pouze omezený počet časových razítek.",
                            "Zapnutí služby VALVIVEX QTS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (String.IsNullOrEmpty(this.parametry.LicenseKeyQTS))
                {
                    MessageBox.Show("V konfiguraci programu není vyplněna položka licenční klíč na VALVIVEX QTS.",
                        "Zapnutí služby VALVIVEX QTS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.chbTSValvivex.Checked = false;
                }

            }
            this.SetEnabled();
            this.ShowImage();
        }

        /// <summary>
        /// AutoValvivexTS forces the service on and locks the checkbox, but only when a licence key
        /// or token licence exists. The rest toggles the controls on the checked state and whether
        /// a serial number is already activated.
        /// </summary>
        internal void SetEnabled()
        {
            if (this.parametry.AutoValvivexTS)
            {
                if (!(String.IsNullOrEmpty(this.parametry.LicenseKeyQTS)) || controllerQtsWithToken.LicenseExist)
                {
                    // If the box was unchecked, this raises CheckedChanged, which calls SetEnabled
                    // again; the nested call finds Checked already true, so no further event
                    // fires.
                    this.chbTSValvivex.Checked = true;
                    this.chbTSValvivex.Enabled = false;
                }
            }


            // An empty serial label means nothing is activated, so only the activate button is
            // offered, otherwise only the deactivate button; both share one position, so one of
            // them is visible while the option is on.
            if (this.chbTSValvivex.Checked)
            {
                this.txtUrl.Enabled = false;
                this.btnDefaultUrl.Enabled = false;
                this.txtLogin.Enabled = false;
                this.txtPassword.Enabled = false;
                if (String.IsNullOrEmpty(this.lblSerialSN.Text))
                {
                    this.btnAktSN.Enabled = true;
                    this.btnAktSN.Visible = true;

                    this.btnDeaktSN.Enabled = false;
                    this.btnDeaktSN.Visible = false;

                }
                else
                {
                    this.btnAktSN.Enabled = false;
                    this.btnAktSN.Visible = false;

                    this.btnDeaktSN.Enabled = true;
                    this.btnDeaktSN.Visible = true;

                }

                this.lblSerialSN.Enabled = true;
                this.lblSerialSN.Visible = true;

            }
            else
            {
                // With the option off, the manual URL and credentials become editable, and both
                // activation buttons and the serial label are hidden.
                this.txtUrl.Enabled = true;
                this.btnDefaultUrl.Enabled = true;
                this.txtLogin.Enabled = true;
                this.txtPassword.Enabled = true;

                this.btnAktSN.Enabled = false;
                this.btnAktSN.Visible = false;

                this.btnDeaktSN.Enabled = false;
                this.btnDeaktSN.Visible = false;

                this.lblSerialSN.Enabled = false;
                this.lblSerialSN.Visible = false;

            }

        }


        /// <summary>
        /// Activation requires the configured signing certificate to be found in the personal
        /// store; its subject serial number goes to the token service when that is implemented,
        /// else to the license-key service. Only a result of 0 counts as success: the full subject
        /// is then shown in the label, and the current license key and SAP ID are recorded. Any
        /// other result leaves the label and recorded license unchanged.
        /// </summary>
        private void btnAktSN_Click(object sender, EventArgs e)
        {
            if (!this.xmlSigningCertificate.CertificateInfo.IsEmpty)
            {
                CertificateInfo certificateInfo = new CertificateInfo(this.xmlSigningCertificate.CertificateInfo.Issuer,
	                    this.xmlSigningCertificate.CertificateInfo.SerialNumber,
	                    this.xmlSigningCertificate.CertificateInfo.Thumbprint);
                CertificateHelper ch = new CertificateHelper();
                Certificate cert = ch.FindCertificateWithinPersonalStore(certificateInfo);

                if (cert != null && cert.InnerCertificate != null)
                {
                   int vysledek = -1;
                   if (controllerQtsWithToken.ServiceIsImplemented)
                   {
                       WebSNToken webSNToken = new WebSNToken(this.parametryQtsWithToken, this.controllerQtsWithToken);
                       vysledek = webSNToken.SendSN(WebSNToken.Service.ACTIVATE, cert.SubjectSerialNumber);
                   }
                   else
                   {
                       WebSN webSN = new WebSN(this.parametry);
                       vysledek = webSN.SendSN(WebSN.Service.ACTIVATE, cert.SubjectSerialNumber);
                   }
                   if (vysledek == 0)
                   {
                       this.lblSerialSN.Text = cert.Subject;
                       this.licenseKeyQTS = this.parametry.LicenseKeyQTS;
                       this.sapID = this.parametry.SapID;
                   }

                }
                else
                {
                    MessageBox.Show("Aktivace lékaře selhala.\r\nPůvodní certifikát nebyl nalezen v uložišti počítače.\r\nV konfiguraci modulu nejprve nastavte nový certifikát v záložce Obsah.",
                        "Aktivace SN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Aktivace lékaře selhala.\r\nV konfiguraci modulu nejprve nastavte certifikát v záložce Obsah.",
                        "Aktivace SN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.SetEnabled();
            this.ShowImage();
        }


        /// <summary>
        /// The serial number comes from the displayed subject, not from the currently selected
        /// certificate, so deactivation targets what was activated. The license-key path sends the
        /// key and SAP ID recorded at activation, not the current ones. Any result of 0 or above
        /// clears the label and recorded license, so SetEnabled then offers activation again.
        /// </summary>
        private void btnDeaktSN_Click(object sender, EventArgs e)
        {

            string sn = this.getSubjectSerialNumber(this.lblSerialSN.Text);


            int vysledek = -1;
            if (controllerQtsWithToken.ServiceIsImplemented)
            {
                WebSNToken webSNToken = new WebSNToken(this.parametryQtsWithToken, this.controllerQtsWithToken);
                vysledek = webSNToken.SendSN(WebSNToken.Service.DEACTIVATE, sn);

            }
            else
            {
                WebSN webSN = new WebSN(this.parametry);
                vysledek = webSN.SendSN(WebSN.Service.DEACTIVATE, sn, this.licenseKeyQTS, this.sapID);
            }

            if (vysledek >=0)
            {
                this.lblSerialSN.Text = "";
                this.licenseKeyQTS = "";
                this.sapID = "";
            }


            this.SetEnabled();
            this.ShowImage();
        }

        /// <summary>
        /// Splits a distinguished-name style string on commas, keeping commas inside double quotes
        /// with their part. It returns the value of the first part keyed SERIALNUMBER
        /// (case-insensitive, with surrounding spaces and quotes removed), or null when none
        /// matches. For "CN=Test, SERIALNUMBER=ABC123, C=XX" the parts are "CN=Test", "
        /// SERIALNUMBER=ABC123" and " C=XX", and the second yields ABC123; for SERIALNUMBER="A,B"
        /// the quoted comma does not split, and the result is A,B.
        /// </summary>
        private string getSubjectSerialNumber(string value)
        {
            string stmtPattern = @"(?-m)(?<stmt>([^"",]*""[^""]*"")*[^"",]*)(,|$)";
            string pairPattern = @"(?i)(?s)(?-m)^\s*SERIALNUMBER\s*=\s*(""(?<value>.*)""\s*$|(?<value>.*?)\s*$)";

            for (Match stmtMatch = Regex.Match(value, stmtPattern); stmtMatch.Success; stmtMatch = stmtMatch.NextMatch())
            {
                Match pairMatch = Regex.Match(stmtMatch.Result("${stmt}"), pairPattern);
                if (pairMatch.Success)
                {
                    return pairMatch.Result("${value}");
                }
            }
            return null;
        }


        /// <summary>
        /// Clears both icons and the token label, then shows at most one icon, since the two
        /// pictures share one position. Nothing more is shown when the option is off, and an empty
        /// serial label leaves both icons hidden.
        /// </summary>
        internal void ShowImage()
        {
            this.pictureCross.Enabled = false;
            this.pictureCross.Visible = false;
            this.pictureOK.Enabled = false;
            this.pictureOK.Visible = false;
            this.lblQtsWithToken.Visible = false;

            if (this.chbTSValvivex.Checked)
            {
                if (controllerQtsWithToken.ServiceIsImplemented)
                {
                    // The token label appears whenever the token service is implemented: green
                    // with no tip when licensed, red with a demo-mode tip otherwise.
                    this.lblQtsWithToken.Visible = true;
                    if (controllerQtsWithToken.LicenseExist)
                    {
                        this.lblQtsWithToken.Text = "Token auth.";
                        this.lblQtsWithToken.ForeColor = Color.YellowGreen;
                        this.toolTip.SetToolTip(this.lblQtsWithToken, "");

                    }
                    else
                    {
                        this.lblQtsWithToken.Text = "Token auth. ! ";
                        this.lblQtsWithToken.ForeColor = Color.Red;
                        this.toolTip.SetToolTip(this.lblQtsWithToken, "Omezený přístup ke službě 'VALVIVEX časová razítka' - demo režim.");
                    }

                }

                if (!String.IsNullOrEmpty(this.lblSerialSN.Text))
                {
                    string sn = this.getSubjectSerialNumber(this.lblSerialSN.Text);
                    if (!String.IsNullOrEmpty(sn))
                    {
                        // The checks run in order and return at the first verdict. Only the
                        // license-key service records which license an activation used, so a key
                        // or SAP ID differing from the current Parametry gives the cross before
                        // any certificate lookup.
                        if (!this.controllerQtsWithToken.ServiceIsImplemented)
                        {
                            if (this.licenseKeyQTS != this.parametry.LicenseKeyQTS || this.sapID != this.parametry.SapID)
                            {
                                this.pictureCross.Enabled = true;
                                this.pictureCross.Visible = true;
                                this.toolTip.SetToolTip(this.pictureCross, "Aktivace služby lékaře byla provedena na jinou licenci než je právě aktivní.\r\nNejprve proveďte vypnutí této služby lékaři.");

                                return;
                            }
                        }

                        if (!this.xmlSigningCertificate.CertificateInfo.IsEmpty)
                        {
                            CertificateInfo certificateInfo = new CertificateInfo(this.xmlSigningCertificate.CertificateInfo.Issuer,
                                this.xmlSigningCertificate.CertificateInfo.SerialNumber,
                                this.xmlSigningCertificate.CertificateInfo.Thumbprint);
                            CertificateHelper ch = new CertificateHelper();
                            Certificate cert = ch.FindCertificateWithinPersonalStore(certificateInfo);

                            if (cert != null && cert.InnerCertificate != null)
                            {
                                // The tick appears only when the certificate found in the store
                                // has the activated serial number; an activation for ABC123 with a
                                // configured certificate carrying XYZ789 gives the cross.
                                if (cert.SubjectSerialNumber == sn)
                                {
                                    this.pictureOK.Enabled = true;
                                    this.pictureOK.Visible = true;
                                    return;

                                }
                                else
                                {
                                    this.pictureCross.Enabled = true;
                                    this.pictureCross.Visible = true;
                                    this.toolTip.SetToolTip(this.pictureCross, "Aktivace služby lékaře byla provedena na jiný certifikát než je aktuálně vybraný.\r\nNejprve proveďte vypnutí této služby pro původního lékaře.");
                                    return;
                                }

                            }
                            else
                            {
                                this.pictureCross.Enabled = true;
                                this.pictureCross.Visible = true;
                                this.toolTip.SetToolTip(this.pictureCross, "Původní certifikát nebyl nalezen v uložišti počítače.\r\nV konfiguraci modulu nejprve nastavte nový certifikát v záložce Obsah.");
                                return;
                            }
                        }
                        else
                        {
                            this.pictureCross.Enabled = true;
                            this.pictureCross.Visible = true;
                            this.toolTip.SetToolTip(this.pictureCross, "V konfiguraci modulu nejprve nastavte certifikát v záložce Obsah.");
                            return;
                        }

                    }
                    else
                    {
                        // The label has text but no SERIALNUMBER entry, so the extraction returned
                        // null or empty; the cross is the final state.
                        this.pictureCross.Enabled = true;
                        this.pictureCross.Visible = true;
                        this.toolTip.SetToolTip(this.pictureCross, "V certifikátu nastaveném v záložce Obsah nebyla nalezena položka SERIALNUMBER.");
                    }
                }
            }
        }



        /// <summary>
        /// Disposes designer-tracked components only when called with disposing true; base.Dispose
        /// then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The activate and deactivate buttons share one location, as do the tick
        /// and cross pictures, so SetEnabled and ShowImage choose which of each pair is visible.
        /// The checkbox starts checked before its CheckedChanged handler is attached, so that
        /// initial state raises no event.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new EDokument.Tools.UI.Common.RoundCornerPanel();
            this.pnlTSA = new System.Windows.Forms.Panel();
            this.lblQtsWithToken = new System.Windows.Forms.Label();
            this.chbTSValvivex = new System.Windows.Forms.CheckBox();
            this.pictureOK = new System.Windows.Forms.PictureBox();
            this.pictureCross = new System.Windows.Forms.PictureBox();
            this.lblSerialSN = new System.Windows.Forms.Label();
            this.btnDeaktSN = new System.Windows.Forms.Button();
            this.btnAktSN = new System.Windows.Forms.Button();
            this.lblURL = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnDefaultUrl = new System.Windows.Forms.Button();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.lblTSA = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.pnlTSA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCross)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.Controls.Add(this.pnlTSA);
            this.pnlMain.Controls.Add(this.lblTSA);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(7);
            this.pnlMain.Size = new System.Drawing.Size(370, 228);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlTSA
            // 
            this.pnlTSA.Controls.Add(this.lblQtsWithToken);
            this.pnlTSA.Controls.Add(this.chbTSValvivex);
            this.pnlTSA.Controls.Add(this.pictureOK);
            this.pnlTSA.Controls.Add(this.pictureCross);
            this.pnlTSA.Controls.Add(this.lblSerialSN);
            this.pnlTSA.Controls.Add(this.btnDeaktSN);
            this.pnlTSA.Controls.Add(this.btnAktSN);
            this.pnlTSA.Controls.Add(this.lblURL);
            this.pnlTSA.Controls.Add(this.txtPassword);
            this.pnlTSA.Controls.Add(this.btnDefaultUrl);
            this.pnlTSA.Controls.Add(this.txtUrl);
            this.pnlTSA.Controls.Add(this.lblPassword);
            this.pnlTSA.Controls.Add(this.txtLogin);
            this.pnlTSA.Controls.Add(this.lblLogin);
            this.pnlTSA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTSA.Location = new System.Drawing.Point(7, 29);
            this.pnlTSA.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTSA.Name = "pnlTSA";
            this.pnlTSA.Padding = new System.Windows.Forms.Padding(2);
            this.pnlTSA.Size = new System.Drawing.Size(356, 192);
            this.pnlTSA.TabIndex = 0;
            // 
            // lblQtsWithToken
            // 
            this.lblQtsWithToken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtsWithToken.AutoSize = true;
            this.lblQtsWithToken.ForeColor = System.Drawing.Color.YellowGreen;
            this.lblQtsWithToken.Location = new System.Drawing.Point(283, 120);
            this.lblQtsWithToken.Name = "lblQtsWithToken";
            this.lblQtsWithToken.Size = new System.Drawing.Size(65, 13);
            this.lblQtsWithToken.TabIndex = 15;
            this.lblQtsWithToken.Text = "Token auth.";
            // 
            // chbTSValvivex
            // 
            this.chbTSValvivex.AutoSize = true;
            this.chbTSValvivex.Checked = true;
            this.chbTSValvivex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbTSValvivex.Location = new System.Drawing.Point(6, 120);
            this.chbTSValvivex.Name = "chbTSValvivex";
            this.chbTSValvivex.Size = new System.Drawing.Size(316, 17);
            this.chbTSValvivex.TabIndex = 9;
            this.chbTSValvivex.Text = "P&oužívat službu kvalifikovaných časových razítek VALVIVEX QTS";
            this.chbTSValvivex.UseVisualStyleBackColor = true;
            this.chbTSValvivex.CheckedChanged += new System.EventHandler(this.chbTSValvivex_CheckedChanged);
            // 
            // pictureOK
            // 
            this.pictureOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureOK.Image = global::EDokument.Properties.Resources.OK;
            this.pictureOK.Location = new System.Drawing.Point(318, 144);
            this.pictureOK.Name = "pictureOK";
            this.pictureOK.Size = new System.Drawing.Size(30, 30);
            this.pictureOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureOK.TabIndex = 14;
            this.pictureOK.TabStop = false;
            // 
            // pictureCross
            // 
            this.pictureCross.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureCross.Image = global::EDokument.Properties.Resources.Cross;
            this.pictureCross.Location = new System.Drawing.Point(318, 144);
            this.pictureCross.Name = "pictureCross";
            this.pictureCross.Size = new System.Drawing.Size(30, 30);
            this.pictureCross.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureCross.TabIndex = 13;
            this.pictureCross.TabStop = false;
            // 
            // lblSerialSN
            // 
            this.lblSerialSN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSerialSN.Location = new System.Drawing.Point(172, 148);
            this.lblSerialSN.Name = "lblSerialSN";
            this.lblSerialSN.Size = new System.Drawing.Size(140, 32);
            this.lblSerialSN.TabIndex = 12;
            this.lblSerialSN.Text = "serial SN";
            // 
            // btnDeaktSN
            // 
            this.btnDeaktSN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnDeaktSN.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnDeaktSN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnDeaktSN.Location = new System.Drawing.Point(6, 144);
            this.btnDeaktSN.Name = "btnDeaktSN";
            this.btnDeaktSN.Size = new System.Drawing.Size(160, 23);
            this.btnDeaktSN.TabIndex = 11;
            this.btnDeaktSN.Text = "V&ypnout službu lékaři";
            this.btnDeaktSN.UseVisualStyleBackColor = true;
            this.btnDeaktSN.Click += new System.EventHandler(this.btnDeaktSN_Click);
            // 
            // btnAktSN
            // 
            this.btnAktSN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnAktSN.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnAktSN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnAktSN.Location = new System.Drawing.Point(6, 144);
            this.btnAktSN.Name = "btnAktSN";
            this.btnAktSN.Size = new System.Drawing.Size(160, 23);
            this.btnAktSN.TabIndex = 10;
            this.btnAktSN.Text = "&Aktivovat službu lékaři";
            this.btnAktSN.UseVisualStyleBackColor = true;
            this.btnAktSN.Click += new System.EventHandler(this.btnAktSN_Click);
            // 
            // lblURL
            // 
            this.lblURL.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblURL.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblURL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
            this.lblURL.Location = new System.Drawing.Point(2, 2);
            this.lblURL.Name = "lblURL";
            this.lblURL.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.lblURL.Size = new System.Drawing.Size(352, 24);
            this.lblURL.TabIndex = 2;
            this.lblURL.Text = "URL adresa TS autority:";
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.BackColor = System.Drawing.SystemColors.Window;
            this.txtPassword.Location = new System.Drawing.Point(88, 84);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(263, 20);
            this.txtPassword.TabIndex = 8;
            // 
            // btnDefaultUrl
            // 
            this.btnDefaultUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaultUrl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnDefaultUrl.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnDefaultUrl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnDefaultUrl.Location = new System.Drawing.Point(279, 32);
            this.btnDefaultUrl.Name = "btnDefaultUrl";
            this.btnDefaultUrl.Size = new System.Drawing.Size(72, 23);
            this.btnDefaultUrl.TabIndex = 4;
            this.btnDefaultUrl.Text = "&Výchozí";
            this.btnDefaultUrl.UseVisualStyleBackColor = true;
            this.btnDefaultUrl.Click += new System.EventHandler(this.btnDefaultUrl_Click);
            // 
            // txtUrl
            // 
            this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrl.Location = new System.Drawing.Point(6, 33);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(267, 20);
            this.txtUrl.TabIndex = 3;
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(7, 87);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "&Password:";
            // 
            // txtLogin
            // 
            this.txtLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogin.BackColor = System.Drawing.SystemColors.Window;
            this.txtLogin.Location = new System.Drawing.Point(88, 59);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(263, 20);
            this.txtLogin.TabIndex = 6;
            // 
            // lblLogin
            // 
            this.lblLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new System.Drawing.Point(7, 62);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(33, 13);
            this.lblLogin.TabIndex = 5;
            this.lblLogin.Text = "&Login";
            // 
            // lblTSA
            // 
            this.lblTSA.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTSA.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTSA.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
            this.lblTSA.Location = new System.Drawing.Point(7, 7);
            this.lblTSA.Name = "lblTSA";
            this.lblTSA.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblTSA.Size = new System.Drawing.Size(356, 22);
            this.lblTSA.TabIndex = 1;
            this.lblTSA.Text = "Časové razítko:";
            // 
            // ConfControlTimeStamp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlMain);
            this.Name = "ConfControlTimeStamp";
            this.Size = new System.Drawing.Size(370, 228);
            this.pnlMain.ResumeLayout(false);
            this.pnlTSA.ResumeLayout(false);
            this.pnlTSA.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCross)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
