/*
 * Wizard step that gathers the certificates and user data needed to sign and send a prepared SOAP
 * request. Most properties pass straight through to the embedded certificate picker, so the picker
 * holds the real state and this control adds only the request, an info line and the navigation
 * buttons. The Send and Back buttons, and the Alt+period and Alt+comma shortcuts, end in the base
 * class's OnNext and OnBack, leaving any further work to whoever handles those events.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using valvivex.lib.Certificates;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.Update
{
    internal partial class WizzardAuthenticationControl : WizzardBaseContentControl
    {
        /// <summary>
        /// Null until the Request setter is first called, even though the setter itself refuses
        /// null.
        /// </summary>
        private SoapOutgoingMessage _request;
        private string _infoText = string.Empty;

        public WizzardAuthenticationControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SoapOutgoingMessage Request
        {
            get { return _request; }
            set
            {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                _request = value;
            }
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

        /// <summary>
        /// Read-only, so it only reports the picker's remember option and cannot set it.
        /// </summary>
        public bool RememberData
        {
            get { return portalVZPCertificatesPickerCtr1.RememberCertificate; }
        }

        [DefaultValue("")]
        public string InfoText
        {
            get { return _infoText; }
            set
            {
                // Null is stored as empty, so the getter never returns null; for the value "abc"
                // the label shows the INFORMATION_ resource text, a space, then "abc".
                _infoText = value ?? string.Empty;
                if (string.IsNullOrEmpty(value)) {
                    lblInfo.Text = string.Empty;
                    return;
                }

                lblInfo.Text = Properties.Resources.INFORMATION_ + " " + value;
            }
        }

        /// <summary>
        /// Maps to Enabled rather than Visible, so the Back button stays in place but greyed out
        /// while going back is not allowed.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowBack
        {
            get { return btnBack.Enabled; }
            set { btnBack.Enabled = value; }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Handled keys return true so they are not passed on; any other key goes to the
            // default dialog-key handling.
            switch (keyData) {
                // PerformClick raises Click only on a button that can be selected, so this
                // shortcut does nothing while AllowBack is false.
                case Keys.Alt | Keys.Oemcomma:
                    btnBack.PerformClick();
                    return true;
                case Keys.Alt | Keys.OemPeriod:
                    btnSend.PerformClick();
                    return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Only raises the base class's next-step event; this control itself neither signs nor
        /// sends anything.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            OnNext(EventArgs.Empty);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            OnBack(EventArgs.Empty);
        }

        /// <summary>
        /// Delegates selection to the picker, which owns the certificate state behind
        /// SigningCertificate.
        /// </summary>
        public void SelectSigningCertificate()
        {
            portalVZPCertificatesPickerCtr1.SelectSigningCertificate();
        }

        public void SelectAuthenticationCertificate()
        {
            portalVZPCertificatesPickerCtr1.SelectAuthenticationCertificate();
        }
    }
}
