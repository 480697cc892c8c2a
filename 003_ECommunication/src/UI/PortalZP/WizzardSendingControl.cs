/*
 * Implements a wizard page that shows who a portal request goes to, starts sending it through an
 * embedded background sender, and shows how the send is going. The caller sets Request, Url and
 * ResponseSignatureCertificateURL, and optionally the trusted certificate digest, before
 * SendRequest runs, because SendRequest passes their current values to the sender. From then on
 * the sender drives the page through events: buttons lock while it works, the label and bar follow
 * its progress, certificate trust problems go to the user, and on Finished errors are shown and
 * the wizard advances if a Response exists. Response, ResponseSignatureCertificate and
 * IsAsyncProcessing are read straight from the sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

using valvivexGTools = VALVIVEX.Tools;
using ECommunication.PortalZP;
using UIGTools = VALVIVEX.Tools.UI;
using UICommon = VALVIVEX.Tools.UI.Common;
using Resources = ECommunication.Properties.Resources;

namespace ECommunication.UI.PortalZP
{
    internal class WizzardSendingControl : WizzardBaseContentControl
    {
        #region Properties

        private PortalZpRequest _request;
        private string _responseSignatureCertificateURL;

        /// <summary>
        /// Odesílaná žádost
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalZpRequest Request
        {
            set { _request = value; }
            get { return _request;  }
        }
        
        /// <summary>
        /// Url uzlu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Url
        {
            get
            {
                // The label text is the only storage, so an empty label reads as null; setting
                // string.Empty therefore reads back as null.
                return (lblUrl.Text == string.Empty) ? null : lblUrl.Text;
            }
            set
            {
                // Null is stored as an empty label, so the Url check below sees null for both null
                // and empty input.
                lblUrl.Text = value ?? string.Empty;
                
                if (Url == null)
                {
                    lblServer.Text = string.Empty;
                    return;
                }
                // The Uri constructor throws for a relative or malformed string, and by then
                // lblUrl already holds the new text while lblServer keeps its old value.
                Uri uri = new Uri(Url);
                // Only the host part is shown, without scheme, port or path.
                lblServer.Text = uri.Host;
            }
        }

        /// <summary>
        /// Certifikát uzlu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TrustedHttpsCertificateDigest
        {
            get
            {
                // The digest is kept only in the sender, so both get and set pass straight through
                // with no copy on this control.
                return backgroundSender.TrustedHttpsCertificateDigest;
            }
            set
            {
                backgroundSender.TrustedHttpsCertificateDigest = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string User { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthCareProviderCode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthInsuranceCompanyCode { get; set; }

        /// <summary>
        /// Nazev pojistovny v udajich o prijemci.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthInsuranceCompanyName
        {
            // The name lives in the label, so before any set it reads back the designer text, and
            // after any set it is never null.
            get { return lblOrganization.Text; }
            set { lblOrganization.Text = value ?? string.Empty; }
        }

        public bool IsAsyncProcessing
        {
            get
            {
                return backgroundSender.IsAsyncProcessing;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalZpResponse Response
        {
            get
            {
                return backgroundSender.Response;
            }
        }
    
        /// <summary>
        ///  Ulozit lokaci souboru s URL certificatem serveru
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ResponseSignatureCertificateURL
        {
            get { return _responseSignatureCertificateURL; }
            set { this._responseSignatureCertificateURL = value; }
        }
     
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public X509Certificate2 ResponseSignatureCertificate
        {
            get {  return backgroundSender.ResponseSignatureCertificate; }
        }

        #endregion
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public WizzardSendingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Results are not returned here; they arrive through the sender's ProgressMessage and
        /// Finished events handled below.
        /// </summary>
        public void SendRequest()
        {
            // použije vlastnosti Request, Url a ResponseSignatureCertificateURL
            backgroundSender.BeginSendRequest(Request, Url, ResponseSignatureCertificateURL);
        }

        public void Abort()
        {
            // Stopping is left to the sender; the Finished handler shows the cancelled text when
            // the sender reports CancelledByUserRequest.
            backgroundSender.Abort();
        }    

        #region Interna handling

        #region Overrides

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                // Alt+comma and Alt+period go through PerformClick, so the keys use the same click
                // handlers as the mouse.
                case Keys.Alt | Keys.Oemcomma:
                    btnBack.PerformClick();
                    return true;
                case Keys.Alt | Keys.OemPeriod:
                    btnSend.PerformClick();
                    return true;
                default:
                    return base.ProcessDialogKey(keyData);
            }
        }
        #endregion Overrides

        #region Button handling

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Any exception from starting the send is shown in a dialog rather than propagated, so
            // the cursor reset after the catch is reached.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                SendRequest();
            }
            catch (Exception ex)
            {
                UICommon.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Going back is raised as the base class's back event; failures from its handlers
                // are shown like send errors.
                OnBack(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                UICommon.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region BackgroundSender handling

        private void backgroundSender_IsAsyncProcessingChanged(object sender, EventArgs e)
        {
            // Both buttons stay disabled while the sender works, which keeps a second send or a
            // page change from starting mid-request.
            bool btnEnable = !backgroundSender.IsAsyncProcessing;
            btnBack.Enabled = btnEnable;
            btnSend.Enabled = btnEnable;
        }

        private void backgroundSender_ProgressMessage(object sender, UICommon.ProgressMessageEventArgs e)
        {
            // An empty or null message keeps the previous text rather than blanking the label.
            if (!string.IsNullOrEmpty(e.Message))
            {
                lblProgress.Text = e.Message;
            }

            if (e.ProgressAvailable)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                // Values above 100 are capped: 130 becomes 100. A negative percent leaves the bar
                // where it was.
                if (e.ProgressPercent >= 0)
                    progressBar.Value = Math.Min(e.ProgressPercent, 100);
            }
            else
            {
                // Without progress data the bar is reset and switched to marquee, so it animates
                // instead of showing a stale percentage.
                progressBar.Value = 0;
                progressBar.Style = ProgressBarStyle.Marquee;
            }
        }

        private void backgroundSender_HttpsCertificateTrustFailure(object sender, HttpsCertificateTrustFailureEventArgs e)
        {
            try
            {
                bool ignoreError;
                // The resolver form asks the user about the rejected certificate. Its out answer
                // is copied into the event args so the sender can decide whether to continue. If
                // the form throws, IgnoreError keeps whatever value it had.
                HttpsCertificateResolverForm.ResolveProblem(this, e.Exception, e.Certificate, e.Url, out ignoreError);
                e.IgnoreError = ignoreError;
            }
            catch (Exception ex)
            {
                UICommon.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
        }

        private void backgroundSender_Finished(object sender, EventArgs e)
        {
            try
            {
                // A user cancel only shows the cancelled text and is not reported as an error.
                if (backgroundSender.CancelledByUserRequest)
                {
                    lblProgress.Text = Resources.CANCELLED_ON_USER_REQUEST;
                }   
                else
                {
                    Exception ex = backgroundSender.AsyncException;
                    // A UserException's message goes into the progress label and is rethrown so
                    // the catch below shows it. Any other exception is wrapped with a resource
                    // prefix before being shown.
                    if (ex is valvivexGTools.Exceptions.UserException)
                    {
                        lblProgress.Text = ex.Message;
                        throw ex;
                    }
                    else if (ex != null)
                    {
                        throw new TargetInvocationException(Resources.ARG_TARGET_INVOCATION_EXCEPTION + " - " + ex.Message, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                UICommon.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }

            // This check runs after any error display, so the wizard still advances whenever the
            // sender produced a Response.
            if (Response != null)
            {
                OnNext(EventArgs.Empty);
            }
        }

        #endregion

        #endregion Interna handling

        #region Designer

        private IContainer components = null;
        private Panel pnlScroll;
        private BackgroundSender backgroundSender;
        private Panel pnlButtons;
        private Button btnBack;
        private Button btnSend;
        private Panel pnlGroup;
        private RoundCornerPanel pnlState;
        private Label lblProgress;
        private Label label2;
        private ProgressBar progressBar;
        private Panel pnlSpace;
        private RoundCornerPanel pnlRecipient;
        private Label lblUrl;
        private Label lblServer;
        private Label lblOrganization;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label7;
        private Label lblHeader;

        /// <summary>
        /// The designer container is disposed only on an explicit dispose; the base class then
        /// disposes the child controls.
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
        /// Builds the layout: a scroll panel with the header, a caption and a group holding the
        /// recipient box and the state box, plus a button panel docked at the bottom. It also wires
        /// the sender's four events and the two button clicks. Layout is suspended until all
        /// properties are set to avoid repeated relayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlScroll = new Panel();
            this.pnlGroup = new Panel();
            this.pnlState = new RoundCornerPanel();
            this.lblProgress = new Label();
            this.label2 = new Label();
            this.progressBar = new ProgressBar();
            this.pnlSpace = new Panel();
            this.pnlRecipient = new RoundCornerPanel();
            this.lblUrl = new Label();
            this.lblServer = new Label();
            this.lblOrganization = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label7 = new Label();
            this.lblHeader = new Label();
            this.backgroundSender = new BackgroundSender();
            this.pnlButtons = new Panel();
            this.btnBack = new Button();
            this.btnSend = new Button();
            this.pnlScroll.SuspendLayout();
            this.pnlGroup.SuspendLayout();
            this.pnlState.SuspendLayout();
            this.pnlRecipient.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlScroll
            // 
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.pnlGroup);
            this.pnlScroll.Controls.Add(this.label7);
            this.pnlScroll.Controls.Add(this.lblHeader);
            this.pnlScroll.Dock = DockStyle.Fill;
            this.pnlScroll.Location = new Point(0, 0);
            this.pnlScroll.Margin = new Padding(2);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Padding = new Padding(8);
            this.pnlScroll.Size = new Size(656, 433);
            this.pnlScroll.TabIndex = 3;
            // 
            // pnlGroup
            // 
            this.pnlGroup.AutoScroll = true;
            this.pnlGroup.AutoScrollMinSize = new Size(280, 280);
            this.pnlGroup.BackColor = Color.FromArgb(237, 244, 255);
            this.pnlGroup.Controls.Add(this.pnlState);
            this.pnlGroup.Controls.Add(this.pnlSpace);
            this.pnlGroup.Controls.Add(this.pnlRecipient);
            this.pnlGroup.Dock = DockStyle.Top;
            this.pnlGroup.ForeColor = Color.FromArgb(100, 172, 213);
            this.pnlGroup.Location = new Point(8, 112);
            this.pnlGroup.Margin = new Padding(2);
            this.pnlGroup.Name = "pnlGroup";
            this.pnlGroup.Padding = new Padding(3);
            this.pnlGroup.Size = new Size(640, 302);
            this.pnlGroup.TabIndex = 11;
            // 
            // pnlState
            // 
            this.pnlState.BackColor = Color.White;
            this.pnlState.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlState.BorderRadius = 8;
            this.pnlState.Controls.Add(this.lblProgress);
            this.pnlState.Controls.Add(this.label2);
            this.pnlState.Controls.Add(this.progressBar);
            this.pnlState.Dock = DockStyle.Fill;
            this.pnlState.ForeColor = SystemColors.ControlText;
            this.pnlState.Location = new Point(3, 115);
            this.pnlState.Margin = new Padding(2);
            this.pnlState.Name = "pnlState";
            this.pnlState.Size = new Size(634, 184);
            this.pnlState.TabIndex = 1;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblProgress.ForeColor = SystemColors.ControlText;
            this.lblProgress.Location = new Point(5, 32);
            this.lblProgress.Margin = new Padding(2, 0, 2, 0);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(624, 118);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Stisknutím tlačítka Odeslat dojde k odeslání žádosti na portál";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(5, 9);
            this.label2.Margin = new Padding(2, 0, 2, 8);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Stav odeslání:";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.BackColor = Color.LightGray;
            this.progressBar.Location = new Point(7, 156);
            this.progressBar.Margin = new Padding(16);
            this.progressBar.MarqueeAnimationSpeed = 10;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(622, 20);
            this.progressBar.Step = 1;
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 2;
            // 
            // pnlSpace
            // 
            this.pnlSpace.Dock = DockStyle.Top;
            this.pnlSpace.Location = new Point(3, 97);
            this.pnlSpace.Name = "pnlSpace";
            this.pnlSpace.Size = new Size(634, 18);
            this.pnlSpace.TabIndex = 3;
            // 
            // pnlRecipient
            // 
            this.pnlRecipient.BackColor = Color.White;
            this.pnlRecipient.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlRecipient.BorderRadius = 8;
            this.pnlRecipient.Controls.Add(this.lblUrl);
            this.pnlRecipient.Controls.Add(this.lblServer);
            this.pnlRecipient.Controls.Add(this.lblOrganization);
            this.pnlRecipient.Controls.Add(this.label6);
            this.pnlRecipient.Controls.Add(this.label5);
            this.pnlRecipient.Controls.Add(this.label4);
            this.pnlRecipient.Controls.Add(this.label3);
            this.pnlRecipient.Dock = DockStyle.Top;
            this.pnlRecipient.ForeColor = SystemColors.ControlText;
            this.pnlRecipient.Location = new Point(3, 3);
            this.pnlRecipient.Margin = new Padding(2);
            this.pnlRecipient.Name = "pnlRecipient";
            this.pnlRecipient.Size = new Size(634, 94);
            this.pnlRecipient.TabIndex = 0;
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblUrl.Location = new Point(98, 68);
            this.lblUrl.Margin = new Padding(2, 0, 2, 2);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new Size(43, 13);
            this.lblUrl.TabIndex = 6;
            this.lblUrl.Text = "https://";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblServer.Location = new Point(98, 52);
            this.lblServer.Margin = new Padding(2, 0, 2, 2);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(37, 13);
            this.lblServer.TabIndex = 4;
            this.lblServer.Text = "          ";
            // 
            // lblOrganization
            // 
            this.lblOrganization.AutoSize = true;
            this.lblOrganization.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblOrganization.Location = new Point(98, 36);
            this.lblOrganization.Margin = new Padding(2, 0, 2, 2);
            this.lblOrganization.Name = "lblOrganization";
            this.lblOrganization.Size = new Size(106, 13);
            this.lblOrganization.TabIndex = 2;
            this.lblOrganization.Text = "Zdravotní pojišťovna";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(5, 68);
            this.label6.Margin = new Padding(2, 0, 2, 2);
            this.label6.Name = "label6";
            this.label6.Size = new Size(50, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Adresa:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(5, 52);
            this.label5.Margin = new Padding(2, 0, 2, 2);
            this.label5.Name = "label5";
            this.label5.Size = new Size(48, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Server:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(5, 36);
            this.label4.Margin = new Padding(2, 0, 2, 2);
            this.label4.Name = "label4";
            this.label4.Size = new Size(75, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Organizace:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(5, 9);
            this.label3.Margin = new Padding(2, 0, 2, 8);
            this.label3.Name = "label3";
            this.label3.Size = new Size(88, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Odeslat komu:";
            // 
            // label7
            // 
            this.label7.Dock = DockStyle.Top;
            this.label7.Font = new Font("Arial", 10.2F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label7.ForeColor = Color.FromArgb(0, 64, 160);
            this.label7.Location = new Point(8, 97);
            this.label7.Margin = new Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Padding = new Padding(8, 0, 0, 0);
            this.label7.Size = new Size(640, 15);
            this.label7.TabIndex = 10;
            this.label7.Text = "Komunikace s portálem...";
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = DockStyle.Top;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblHeader.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblHeader.Location = new Point(8, 8);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new Padding(8, 20, 8, 0);
            this.lblHeader.Size = new Size(640, 89);
            this.lblHeader.TabIndex = 9;
            this.lblHeader.Text = "Odesílání žádosti...";
            // 
            // backgroundSender
            // 
            this.backgroundSender.IsAsyncProcessingChanged += new EventHandler(this.backgroundSender_IsAsyncProcessingChanged);
            this.backgroundSender.ProgressMessage += new UICommon.ProgressMessageEventHandler(this.backgroundSender_ProgressMessage);
            this.backgroundSender.HttpsCertificateTrustFailure += new HttpsCertificateTrustFailureEventHandler(this.backgroundSender_HttpsCertificateTrustFailure);
            this.backgroundSender.Finished += new EventHandler(this.backgroundSender_Finished);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnSend);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new Point(0, 433);
            this.pnlButtons.Margin = new Padding(2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(656, 37);
            this.pnlButtons.TabIndex = 4;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnBack.Location = new Point(422, 5);
            this.btnBack.Margin = new Padding(2);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(102, 27);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "&< Zpět";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnSend
            // 
            this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSend.Location = new Point(528, 5);
            this.btnSend.Margin = new Padding(2);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(125, 27);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Odeslat &>";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            // 
            // WizzardSendingControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.pnlButtons);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.Margin = new Padding(0);
            this.Name = "WizzardSendingControl";
            this.Size = new Size(656, 470);
            this.pnlScroll.ResumeLayout(false);
            this.pnlGroup.ResumeLayout(false);
            this.pnlState.ResumeLayout(false);
            this.pnlState.PerformLayout();
            this.pnlRecipient.ResumeLayout(false);
            this.pnlRecipient.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
