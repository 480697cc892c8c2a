/*
 * Shows one digital certificate in a rounded panel and lets the user pick, inspect or remove it
 * through three side buttons. The certificate is held as certificate information, which is either
 * a full certificate (an ICertificate) or only an identity with issuer and serial number. The
 * Certificate setter is the single place where the value changes: it raises CertificateChanging
 * and then CertificateChanged, and calls UpdateControls, which rebuilds the labels and the warning
 * strip. Each button runs a public or private action that first raises its own event, so a host
 * can cancel the default behaviour or replace it.
 */
using VALVIVEX.Tools.UI.Common;
using valvivex.lib.Certificates;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Komponenta pro zviditelnění výběru digitálního certifikátu.
    /// 
    /// Binding Paths:
    ///     Certificate
    ///     CertificatePurpose
    /// </summary>
    [System.ComponentModel.DefaultBindingProperty("Certificate")]
    public partial class CertificatePickerCtr : UserControl
    {
        /// <summary>
        /// Backing field for Certificate. It is null when nothing is chosen, a non-ICertificate
        /// value when only the identity is known, and an ICertificate when the full certificate is
        /// available.
        /// </summary>
        private ICertificateInfo _certificateInfo;

        /// <summary>
        /// The three visibility flags start true, matching the buttons the designer creates as
        /// visible, so the first real change is always a switch to false.
        /// </summary>
        private bool _buttonSelectVisible = true;
        private bool _buttonInfoVisible = true;
        private bool _buttonRemoveVisible = true;
        private bool _suppressCertificateNotFoundMessage = false;

        /// <summary>
        /// Chybová zpráva, která se zobrazí v případě, že certifikát není možné najít.
        /// </summary>
        [System.ComponentModel.Description("Error text when the certificate could not be found")]
        public string CertificateNotFoundMessage { get; set; } = ECommunication.Properties.Resources.CERTIFICATE_NOT_FOUND;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CertificatePickerCtr()
        {
            InitializeComponent();
            // Matches the DefaultValue attribute of WarningValidation. UpdateControls then shows
            // the "no certificate" state, because Certificate is still null here.
            this.WarningValidation = CertificateValidationEnum.Expiration;
            UpdateControls();
        }

        /// <summary>
        /// Text, zobrazený nad informacemi o certifikátu.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Bindable(true)]
        public string CertificatePurpose
        {
            get { return this.labPurpose.Text; }
            // An empty purpose hides the whole title row instead of leaving a blank line.
            // SelectCertificate also reads this text and passes null when it is empty.
            set
            {
                this.labPurpose.Text = value;
                this.labPurpose.Visible = !string.IsNullOrEmpty(this.labPurpose.Text);
            }
        }

        /// <summary>
        /// Nastavení viditelnosti tlačítka pro zadání certifikátu (propadne do nastavení)
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ButtonSelectVisible
        {
            get
            {
                return _buttonSelectVisible;
            }
            set
            {
                // Repeated assignments of the same value do nothing. When all three flags become
                // false, the button strip is hidden and the filled info panel takes its width.
                if (value != ButtonSelectVisible)
                {
                    _buttonSelectVisible = value;
                    btnChange.Visible = value;
                    this.pnlButtons.Visible = ButtonSelectVisible || ButtonInfoVisible || ButtonRemoveVisible;
                }
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool ButtonInfoVisible
        {
            get
            {
                return _buttonInfoVisible;
            }
            set
            {
                if (value != ButtonInfoVisible)
                {
                    _buttonInfoVisible = value;
                    btnInfo.Visible = value;
                    this.pnlButtons.Visible = ButtonSelectVisible || ButtonInfoVisible || ButtonRemoveVisible;
                }
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool ButtonRemoveVisible
        {
            get
            {
                return _buttonRemoveVisible;
            }
            set
            {
                if (value != ButtonRemoveVisible)
                {
                    _buttonRemoveVisible = value;
                    btnRemove.Visible = value;
                    this.pnlButtons.Visible = ButtonSelectVisible || ButtonInfoVisible || ButtonRemoveVisible;
                }
            }
        }

        /// <summary>
        /// Skrýt hlášku, že certifikát nebyl nalezen.
        /// 
        /// Mnohdy se certifikáty získávají z buněk dokumenů. V tomto případě byste neměli zobrazit hlášku, že certifikát nebyl nalezen.
        /// 
        /// (Vizte task 8473)
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool SuppressCertificateNotFoundMessage
        {
            get { return _suppressCertificateNotFoundMessage; }
            set
            {
                // The label text is rebuilt at once, so toggling this flag at run time takes
                // effect on a certificate that is already shown.
                _suppressCertificateNotFoundMessage = value;
                UpdateControls();
            }
        }
        /// <summary>
        /// Standard WinForms designer hooks: the message is written to designer code only when it
        /// differs from the resource default, and Reset restores that default.
        /// </summary>
        protected virtual bool ShouldSerializeCertificateNotFoundMessage()
        {
            return this.CertificateNotFoundMessage != ECommunication.Properties.Resources.CERTIFICATE_NOT_FOUND;
        }

        protected virtual void ResetCertificateNotFoundMessage()
        {
            this.CertificateNotFoundMessage = ECommunication.Properties.Resources.CERTIFICATE_NOT_FOUND;
        }


        /// <summary>
        /// Certifikát
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Bindable(true)]
        public ICertificateInfo Certificate
        {
            get { return _certificateInfo; }
            set
            {
                // Reference equality short-cuts the common case of binding writing back the same
                // object.
                if (this.Certificate == value)
                    return;

                // Identity-only input is upgraded where possible. If the current value is already
                // a full certificate for the same identity, it is kept. Otherwise the personal
                // store is searched, and a match replaces the value, so the result is a full
                // ICertificate.
                if (value != null && !(value is ICertificate))
                {
                    if (this.Certificate is ICertificate && CertificateHelper.Equals(this.Certificate, value))
                        return;

                    // zkusím ho najít v obchodě s certifikáty
                    VALVIVEX.Tools.Certificates.Certificate certif = CertificateHelper.FindCertificateInPersonalStore(value);
                    if (certif != null)
                        value = certif;
                }

                // CertificateHelper.Equals compares by certificate identity, not by reference. An
                // equal identity therefore raises no events. A handler can set e.Cancel to veto
                // the change, and in that case the old value, the labels and CertificateChanged
                // all stay untouched.
                if (!CertificateHelper.Equals(this.Certificate, value))
                {
                    ICertificateInfo oldCertificateInfo = this.Certificate;

                    CertificateChangingEventArgs e = new CertificateChangingEventArgs(oldCertificateInfo, value);
                    this.OnCertificateChanging(e);
                    if (!e.Cancel)
                    {
                        this._certificateInfo = value;
                        this.UpdateControls();
                        this.OnCertificateChanged(new CertificateChangedEventArgs(oldCertificateInfo, value));
                    }
                }
                else if (!(this.Certificate is ICertificate))
                {
                    // certifikát nemá x509 -> takže přesto nastavím certifikát (v případě, že se mezitím doc načetl a on našel původní certifikát)
                    this._certificateInfo = value;
                    // This branch swaps an equal identity in silently, without Changing or
                    // Changed, so listeners see no change although the display may switch from
                    // "not found" to the full certificate.
                    this.UpdateControls();
                }
            }
        }

        /// <summary>
        /// X509 Zjednodušený certifikát.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Bindable(true)]
        public X509Certificate2 X509Certificate
        {
            get
            {
                // Only the wrapper type exposes an X509Certificate2. Any other ICertificate yields
                // null here, so ValidateCertificate skips it. The setter wraps a non-null value,
                // so the change still passes through the Certificate setter and its events.
                if (this.Certificate is VALVIVEX.Tools.Certificates.Certificate)
                    return ((VALVIVEX.Tools.Certificates.Certificate) this.Certificate).InnerCertificate;
                return null;
            }
            set
            {
                this.Certificate = (value == null) ? null : new VALVIVEX.Tools.Certificates.Certificate(value);
            }
        }

        /// <summary>
        /// Metoda určující, jaká validace certifikátu se provede (a zobrazí se)
        /// </summary>
        [System.ComponentModel.DefaultValue(CertificateValidationEnum.Expiration)]
        public CertificateValidationEnum WarningValidation { get; set; }

        #region Events

        /// <summary>
        /// Událost po vybrání (bez vyjmutí) certifikátu
        /// </summary>
        public event CertificateEventHandler CertificateDisplaying;
        /// <summary>
        /// Each On* method raises its event only when a handler is attached. The handler can set
        /// Cancel to stop the action, or set Handled to replace the default behaviour.
        /// </summary>
        protected virtual void OnCertificateDisplaying(CertificateEventArgs e)
        {
            if (CertificateDisplaying != null)
                CertificateDisplaying(this, e);
        }

        /// <summary>
        /// Událost před vyjmutí certifikátu
        /// </summary>
        public event CertificateEventHandler CertificateRemoving;
        protected virtual void OnCertificateRemoving(CertificateEventArgs e)
        {
            if (CertificateRemoving != null)
                CertificateRemoving(this, e);
        }

        /// <summary>
        /// Událost před výběrem certifikátu.
        /// </summary>
        public event CertificateEventHandler CertificateSelecting;
        protected virtual void OnCertificateSelecting(CertificateEventArgs e)
        {
            if (CertificateSelecting != null)
                CertificateSelecting(this, e);
        }

        /// <summary>
        /// Událost před změnou certifikátu.
        /// </summary>
        public event CertificateChangingEventHandler CertificateChanging;
        protected virtual void OnCertificateChanging(CertificateChangingEventArgs e)
        {
            if (CertificateChanging != null)
                CertificateChanging(this, e);
        }
        /// <summary>
        /// Událost po změně certifikátu
        /// </summary>
        public event EventHandler CertificateChanged;
        protected virtual void OnCertificateChanged(CertificateChangedEventArgs e)
        {
            if (CertificateChanged != null)
                CertificateChanged(this, e);
        }

        #endregion

        /// <summary>
        /// The wait cursor is set back after both the success path and the error path. Exceptions,
        /// including the UserException from DisplayCertificate, are shown to the user instead of
        /// escaping the click handler.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.SelectCertificate();
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }
        private void btnInfo_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.DisplayCertificate();
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.RemoveCertificate();
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Renders one of three states: no certificate, identity-only with a red "not found"
        /// message (which can be empty when suppressed), or a full certificate with its name,
        /// issuer, serial number, expiry date and warnings.
        /// </summary>
        private void UpdateControls()
        {
            var certificateInfo = this.Certificate;
            var certificate = this.Certificate as ICertificate;

            if (certificateInfo == null)
            {
                this.labName.ForeColor = System.Drawing.Color.DarkRed;
                this.labName.Text = ECommunication.Properties.Resources.NO_CERTIFICATE_SELECTED;

                this.labAdvanced.Text = null;
                this.labPlatiDo.Text = null;
                this.certificateWarningsCtr1.Visible = false;
            }
            else if (certificate == null)
            {
                this.labName.ForeColor = System.Drawing.Color.DarkRed;
                if (this.SuppressCertificateNotFoundMessage)
                    this.labName.Text = string.Empty;
                else
                    this.labName.Text = CertificateNotFoundMessage;
                // The issuer and serial number are still shown for an identity-only value, so the
                // user can tell which certificate is missing.
                this.labAdvanced.Text = ECommunication.Properties.Resources.ISSUER_CN_ + ' ' + certificateInfo.Issuer + ", " + ECommunication.Properties.Resources.SERIAL_NUMBER_ + ' ' + certificateInfo.SerialNumber;
                this.labPlatiDo.Text = null;
                this.certificateWarningsCtr1.Visible = false;
            }
            else
            {
                this.labName.ForeColor = System.Drawing.Color.Black;
                this.labName.Text = certificate.FriendlyName;

                this.labAdvanced.Text = ECommunication.Properties.Resources.ISSUER_CN_ + ' ' + certificateInfo.Issuer + ", " + ECommunication.Properties.Resources.SERIAL_NUMBER_ + ' ' + certificateInfo.SerialNumber;

                this.labPlatiDo.Text = ECommunication.Properties.Resources.NOT_AFTER_ + ' ' + certificate.NotAfter.ToShortDateString();
                // Only this branch sets the colour of the expiry label, because the other two
                // branches clear its text.
                this.labPlatiDo.ForeColor = GetForeColorForNotAfter(certificate.NotAfter);

                // When the friendly name is empty, the issuer/serial line moves up into the name
                // label, and the second row is hidden so no blank gap remains.
                if (string.IsNullOrEmpty(certificate.FriendlyName))
                {
                    this.labName.Text = this.labAdvanced.Text;
                    this.labAdvanced.Text = null;
                    this.labAdvanced.Visible = false;
                }
                else
                {
                    this.labAdvanced.Visible = true;
                }
                this.ValidateCertificate();
            }
        }

        /// <summary>
        /// Validace certifikátu
        /// </summary>
        public void ValidateCertificate()
        {
            // The warning strip is hidden first, so a certificate without warnings, or validation
            // set to None, never shows stale warnings.
            this.certificateWarningsCtr1.Visible = false;
            if (this.X509Certificate != null && this.WarningValidation != CertificateValidationEnum.None)
            {
                var warnings = CertificateWarningHelper.Validate(this.X509Certificate, this.WarningValidation);
                if (warnings != null && warnings.Length > 0)
                {
                    this.certificateWarningsCtr1.AddWarnings(warnings);
                    this.certificateWarningsCtr1.Visible = true;
                }
            }
        }

        /// <summary>
        /// Red marks certificates close to expiry, and also those already expired, because their
        /// remaining time is negative. Example: with a setting of 30 days and notAfter 10 days
        /// away, 10 days &lt; 30 days gives red. A setting of 0 or less turns the check off, and
        /// the result is always black.
        /// </summary>
        private System.Drawing.Color GetForeColorForNotAfter(DateTime notAfter)
        {
            var daysBeforeWarning = ApplicationSettings.CertificatesExpirationWarningDaysBefore;
            if (daysBeforeWarning > 0 && notAfter - DateTime.Now < new TimeSpan(daysBeforeWarning, 0, 0, 0))
                return System.Drawing.Color.Red;
            else
                return System.Drawing.Color.Black;
        }

        /// <summary>
        /// Vyvolej vybrání certifikátu
        /// </summary>
        public void SelectCertificate()
        {
            // The event arguments carry the current certificate, so a handler can preselect it or
            // return a different one.
            CertificateEventArgs e = new CertificateEventArgs(this.Certificate);
            this.OnCertificateSelecting(e);
            if (e.Cancel)
                return;
            ICertificateInfo certif;
            // Handled means the handler supplied the choice in e.Certificate, and the
            // personal-store dialog is skipped. Otherwise the dialog is parented to this control's
            // window handle, and the current certificate and the purpose text are passed in.
            if (e.Handled)
            {
                certif = e.Certificate;
            }
            else
            {
                CertificateHelper helper = new CertificateHelper();
                certif = helper.SelectCertificateFromPersonalStore(this.Certificate, this.Handle, !string.IsNullOrEmpty(this.CertificatePurpose) ? this.CertificatePurpose : null);
            }

            // A null result leaves the current certificate unchanged. A non-null result goes
            // through the setter, so it can still be cancelled by CertificateChanging.
            if (certif != null)
            {
                this.Certificate = certif;
                // Znovuvykreslení ovládání - změna nemusí být v certifikátu (ale třeba pouze v popisu certifikátu), která by ovládání překreslila
                this.Invalidate();
            }
        }
        /// <summary>
        /// Zobrazení informací o certifikátu
        /// </summary>
        private void DisplayCertificate()
        {
            // When a handler sets Handled, it is responsible for showing the information, and
            // nothing more happens here.
            CertificateEventArgs e = new CertificateEventArgs(this.Certificate);
            this.OnCertificateDisplaying(e);
            if (e.Cancel)
                return;

            if (!e.Handled)
            {
                VALVIVEX.Tools.Certificates.Certificate certif = this.Certificate as VALVIVEX.Tools.Certificates.Certificate;
                // The system certificate dialog needs an X509Certificate2, so only the wrapper
                // type can be shown. Other cases throw, and the message's second line says whether
                // the certificate was not found or none was chosen.
                if (certif != null)
                {
                    X509Certificate2UI.DisplayCertificate(certif.InnerCertificate, this.Handle);
                    return;
                }

                // jinak vyvolám výjimku
                if (this.Certificate != null)
                    throw new VALVIVEX.Tools.Exceptions.UserException(ECommunication.Properties.Resources.IT_IS_NOT_POSSIBLE_VIEW_CERTIFICATE_INFO + "\r\n" + CertificateNotFoundMessage);
                else
                    throw new VALVIVEX.Tools.Exceptions.UserException(ECommunication.Properties.Resources.IT_IS_NOT_POSSIBLE_VIEW_CERTIFICATE_INFO + "\r\n" + ECommunication.Properties.Resources.NO_CERTIFICATE_SELECTED);
            }
        }
        /// <summary>
        /// Removal is done by assigning null through the Certificate setter, so CertificateChanging
        /// can still veto it and CertificateChanged reports the removal.
        /// </summary>
        private void RemoveCertificate()
        {
            CertificateEventArgs e = new CertificateEventArgs(this.Certificate);
            this.OnCertificateRemoving(e);
            if (e.Cancel)
                return;

            if (!e.Handled)
            {
                this.Certificate = null;
                // Znovuvykreslení ovládání - změna nemusí být v certifikátu (ale třeba pouze v popisu certifikátu), která by ovládání překreslila
                this.Invalidate();
            }
        }

        /// <summary>
        /// Vrací 3 řádky informačního textu
        /// </summary>
        public string[] GetInfoTextLines()
        {
            // Always returns three entries taken from the labels as currently rendered. When the
            // second row is blank, for example with an empty friendly name, the validity line
            // moves up and the third entry is empty.
            if (string.IsNullOrWhiteSpace(labAdvanced.Text))
                return new[] { labName.Text, labPlatiDo.Text, string.Empty };
            return new[] { labName.Text, labAdvanced.Text, labPlatiDo.Text };
        }
    }
}
