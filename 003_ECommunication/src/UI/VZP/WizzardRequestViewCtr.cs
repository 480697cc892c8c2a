/*
 * Defines a wizard step control that shows a PortalVZPRequest for review, with the certificate
 * picker and a SendingDavkaCtr in a scrolling panel above back and send buttons. Most public
 * properties pass straight through to these two children, so the control itself keeps only the
 * request and one visibility flag. Assigning Request refreshes the attachment display from the
 * request. Send copies the two check states into the request and calls OnNext, unless the request
 * has nothing to send. Alt+comma and Alt+period trigger the back and send buttons.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;
using valvivex.lib.Certificates;
using ECommunication.HIFileObjects;
using ECommunication.Properties;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
    [SuppressMessage("Maintainability", "CA1508:Avoid dead conditional code", Justification = "<Pending>")]
    internal class WizzardRequestViewCtr : WizzardBaseContentControl
    {
        #region Private members

        /// <summary>
        /// Returned by UserIdVisible and also pushed to the picker, which keeps its own copy.
        /// </summary>
        private bool _userIdVisible = true;
        /// <summary>
        /// Starts as a new request, and the setter rejects null, so Request is never null.
        /// </summary>
        private PortalVZPRequest _request = new PortalVZPRequest();

        #endregion

        /// <summary>
        /// Creates instance of new control
        /// </summary>
        public WizzardRequestViewCtr()
        {
            // The initial request is not passed to SetAttachedFiles, so davkaCtr1 keeps its
            // designer texts until Request is assigned.
            InitializeComponent();
        }

        #region Overrides/Events
        #region Public properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalVZPRequest Request
        {
            get { return _request; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _request = value;
                // Runs on every assignment, even when the same request object is assigned again.
                SetAttachedFiles(_request.KDavkaContent, _request.FDavka, _request.Attachments);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendFDavkaChecked
        {
            get { return davkaCtr1.SendFDavkaChecked; }
            // Goes through SetSendFDavkaChecked on the child rather than a property setter.
            set { davkaCtr1.SetSendFDavkaChecked(value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendKDavkaChecked
        {
            get { return davkaCtr1.SendKDavkaChecked; }
            set { davkaCtr1.SetSendKDavkaChecked(value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICertificateInfo SigningCertificate
        {
            get { return portalVZPCertificatesPickerCtr1.SigningCertificate; }
            set { portalVZPCertificatesPickerCtr1.SigningCertificate = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICertificateInfo AuthenticationCertificate
        {
            get { return portalVZPCertificatesPickerCtr1.AuthenticationCertificate; }
            set { portalVZPCertificatesPickerCtr1.AuthenticationCertificate = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SecurityProtocolType SecurityProtocol
        {
            get { return portalVZPCertificatesPickerCtr1.SecurityProtocol; }
            set { portalVZPCertificatesPickerCtr1.SecurityProtocol = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserID
        {
            get { return portalVZPCertificatesPickerCtr1.UserID; }
            set { portalVZPCertificatesPickerCtr1.UserID = value; }
        }

        [DefaultValue(true)]
        public bool UserIdVisible
        {
            get { return _userIdVisible; }
            set
            {
                _userIdVisible = value;
                portalVZPCertificatesPickerCtr1.UserIDVisible = value;
            }
        }

        /// <summary>
        /// Read-only; reflects the picker's remember check box at the moment of reading.
        /// </summary>
        public bool RememberData
        {
            get { return portalVZPCertificatesPickerCtr1.RememberCertificate; }
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Returning true consumes the key. PerformClick raises no Click while a button is
        /// disabled, and btnBack starts disabled.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Alt | Keys.Oemcomma:
                    btnBack.PerformClick();
                    return true;
                case Keys.Alt | Keys.OemPeriod:
                    btnSend.PerformClick();
                    return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Buttons

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Blocks only when both batches are unchecked and there are no attachments. Example:
            // both unchecked with 2 attachments passes, and the request is sent with SendKDavka
            // and SendFDavka both false.
            if ((!this.SendKDavkaChecked) && (!this.SendFDavkaChecked))
            {
                if (Request.Attachments == null || Request.Attachments.Count == 0)
                {
                    BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, Resources.SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA);
                    return;
                }
            }
            // Reads davkaCtr1 directly; these are the same values SendKDavkaChecked and
            // SendFDavkaChecked return.
            Request.SendKDavka = davkaCtr1.SendKDavkaChecked;
            Request.SendFDavka = davkaCtr1.SendFDavkaChecked;
            OnNext(EventArgs.Empty);
        }
        #endregion
        #endregion

        #region Methods

        #region Certificates

        public void SelectSigningCertificate()
        {
            this.portalVZPCertificatesPickerCtr1.SelectSigningCertificate();
        }

        public void SelectAuthenticationCertificate()
        {
            this.portalVZPCertificatesPickerCtr1.SelectAuthenticationCertificate();
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Passes the parts to davkaCtr1, then overwrites only the labels that have content.
        /// Example: fDavka with HealthInsuranceCode "111" gives "KDAVKA.111". With fDavka null and
        /// HicCode "205" the result is "KDAVKA.205", and with neither it is plain "KDAVKA". When
        /// kDavkaContent is empty or fDavka is null, the matching label keeps its earlier text.
        /// </summary>
        private void SetAttachedFiles(string kDavkaContent, FDavka fDavka, ECommunication.BookOfSubmissions.IBookOfSubmissionAttachments attachments)
        {
            davkaCtr1.SetAttachments(kDavkaContent, fDavka, attachments);
            if (!string.IsNullOrEmpty(kDavkaContent))
                davkaCtr1.KDavkaText = "KDAVKA" + (fDavka != null ? "." + fDavka.HealthInsuranceCode :
                    (Request != null && !string.IsNullOrEmpty(Request.HicCode) ? "." + Request.HicCode : null));
            if (fDavka != null)
                davkaCtr1.FDavkaText = SendingDavkaCtr.CreateFDavkaText(fDavka.FullFileName);
        }

        #endregion

        #region Component Designer generated code

        private IContainer components = null;
        private Panel pnlScroll;
        private Panel pnlButtons;
        private Button btnBack;
        private Button btnSend;
        private PortalVZPCertificatesPickerCtr portalVZPCertificatesPickerCtr1;
        private SendingDavkaCtr davkaCtr1;

        /// <summary>
        /// Add order sets docking: the control added later docks first. So pnlButtons takes the
        /// bottom and the picker takes the top before the Fill controls claim the remaining space.
        /// The picker's advanced button is made visible here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlScroll = new Panel();
            this.davkaCtr1 = new SendingDavkaCtr();
            this.portalVZPCertificatesPickerCtr1 = new PortalVZPCertificatesPickerCtr();
            this.pnlButtons = new Panel();
            this.btnBack = new Button();
            this.btnSend = new Button();
            this.pnlScroll.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlScroll
            // 
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.davkaCtr1);
            this.pnlScroll.Controls.Add(this.portalVZPCertificatesPickerCtr1);
            this.pnlScroll.Dock = DockStyle.Fill;
            this.pnlScroll.Location = new Point(0, 0);
            this.pnlScroll.Margin = new Padding(2);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Padding = new Padding(7, 4, 7, 4);
            this.pnlScroll.Size = new Size(571, 489);
            this.pnlScroll.TabIndex = 1;
            // 
            // davkaCtr1
            // 
            this.davkaCtr1.AutoScroll = true;
            this.davkaCtr1.AutoSize = true;
            this.davkaCtr1.BackColor = Color.FromArgb(237, 244, 255);
            this.davkaCtr1.Dock = DockStyle.Fill;
            this.davkaCtr1.FDavkaText = "FDAVKA.XXX";
            this.davkaCtr1.KDavkaText = "KDAVKA.XXX - elektronická faktura";
            this.davkaCtr1.Location = new Point(7, 279);
            this.davkaCtr1.Margin = new Padding(4);
            this.davkaCtr1.Name = "davkaCtr1";
            this.davkaCtr1.Size = new Size(557, 206);
            this.davkaCtr1.TabIndex = 1;
            this.davkaCtr1.TabStop = false;
            this.davkaCtr1.Text = "Obsah vyúčtovaní";
            // 
            // portalVZPCertificatesPickerCtr1
            // 
            this.portalVZPCertificatesPickerCtr1.AutoSize = true;
            this.portalVZPCertificatesPickerCtr1.BackColor = Color.FromArgb(237, 244, 255);
            this.portalVZPCertificatesPickerCtr1.ButtonAdvancedVisible = true;
            this.portalVZPCertificatesPickerCtr1.Dock = DockStyle.Top;
            this.portalVZPCertificatesPickerCtr1.Location = new Point(7, 4);
            this.portalVZPCertificatesPickerCtr1.Margin = new Padding(2);
            this.portalVZPCertificatesPickerCtr1.Name = "portalVZPCertificatesPickerCtr1";
            this.portalVZPCertificatesPickerCtr1.Padding = new Padding(8, 8, 8, 4);
            this.portalVZPCertificatesPickerCtr1.Size = new Size(557, 275);
            this.portalVZPCertificatesPickerCtr1.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnSend);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new Point(0, 489);
            this.pnlButtons.Margin = new Padding(2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(571, 37);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnBack.Enabled = false;
            this.btnBack.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnBack.Location = new Point(296, 5);
            this.btnBack.Margin = new Padding(2);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(102, 27);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "&< Zpět";
            this.btnBack.UseVisualStyleBackColor = true;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnSend.Location = new Point(402, 5);
            this.btnSend.Margin = new Padding(2);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(165, 27);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Podepsat a odeslat &>";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            // 
            // WizzardRequestViewCtr
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.pnlButtons);
            this.Margin = new Padding(3);
            this.Name = "WizzardRequestViewCtr";
            this.Size = new Size(571, 526);
            this.pnlScroll.ResumeLayout(false);
            this.pnlScroll.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
