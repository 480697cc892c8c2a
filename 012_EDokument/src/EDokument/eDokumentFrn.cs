/*
 * Shows a PDF document for signing and lets the user sign it with or without a timestamp, or close
 * without signing. The caller sets EDokumentSQL, ConfigurationUser, InputData and optionally TS
 * before showing the form, then reads ResultEP afterwards. On Shown the PDF is loaded into the
 * viewer and focus goes to the button matching the timestamp choice. The signing buttons pass the
 * shared SQL helper, the configuration and the input to SafePDF.SignPDF. The viewer's zoom
 * preferences are saved and restored together with the form's own preferences.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EDokument.Tools.UI.Common;

namespace EDokument {
    internal partial class eDokumentFrn : GraphicBaseFrm {
        public override Bitmap HeaderBitmap => Properties.Resources.edokument_NAH_POD;

        Tools.EDokumentSQL eDokumentSQL = new Tools.EDokumentSQL();
        Configuration.ConfigurationUser configurationUser = new Configuration.ConfigurationUser();
        private bool resultEP;
        private InputData.InputDataSign inputData;
        /// <summary>
        /// Timestamp choice from the caller. -1 (the default) defers to the configured TSA setting,
        /// 0 prefers signing without a timestamp, and any other value prefers signing with one.
        /// </summary>
        private int ts = -1;
        
        public eDokumentFrn()
        : base(UI.UIHelper.FormScalingFactor) {
            InitializeComponent();

            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(btnZavri,
                string.Format("Ukončení bez elektronického podpisu."));
            toolTip1.SetToolTip(btnEPaTS,
                string.Format("Opatří dokument elektronickým podpisem s časovým razítkem a uloží do skladu {0}.",
                Properties.Resources.NAME_MODUL));
            toolTip1.SetToolTip(btnEPbezTS,
                string.Format("Opatří dokument elektronickým podpisem a uloží dokument do skladu {0}.",
                Properties.Resources.NAME_MODUL));
        }

        internal Tools.EDokumentSQL EDokumentSQL {
            get { return eDokumentSQL; }
            set { eDokumentSQL = value; }
        }

        internal Configuration.ConfigurationUser ConfigurationUser {
            set {
                // Setting the configuration immediately refreshes the certificate shown at the
                // bottom of the form.
                configurationUser = value;
                showCertifikatInfo();
            }
        }

        private void showCertifikatInfo() {
            //Zobrazení informací o zvoleném podpisovém certifikátu
            try {
                Tools.Certifikaty.CertificateInfo ci;
                // An empty stored certificate is looked up as a blank CertificateInfo. Otherwise
                // its issuer, serial number and thumbprint identify it in the personal store.
                if (configurationUser.configuration.SigningCertificate.CertificateInfo.IsEmpty) {
                    ci = new Tools.Certifikaty.CertificateInfo();
                } else {
                    ci = new Tools.Certifikaty.CertificateInfo(
                        configurationUser.configuration.SigningCertificate.CertificateInfo.Issuer,
                        configurationUser.configuration.SigningCertificate.CertificateInfo.SerialNumber,
                        configurationUser.configuration.SigningCertificate.CertificateInfo.Thumbprint);
                }
                Tools.Certifikaty.CertificateHelper ch = new Tools.Certifikaty.CertificateHelper();
                // Any failure in this lookup leaves the viewer unchanged, because the exception is
                // swallowed below.
                System.Security.Cryptography.X509Certificates.X509Certificate2 cert = ch.FindCertificateWithinPersonalStore(ci).InnerCertificate;
                certificateViewer1.Certificate = cert;
            }
            catch { }
        }

        /// <summary>
        /// Stays false unless a signing call succeeds, so closing with the Zavři button leaves it
        /// false.
        /// </summary>
        internal bool ResultEP {
            get { return resultEP; }
        }
        internal InputData.InputDataSign InputData {
            set { inputData = value; }
        }
        internal int TS {
            set { ts = value; }
        }

        private void eDokumentFrn_SettingsClick(object sender, HandledEventArgs e) {
            // The certificate display is refreshed after the dialog closes, since the user may
            // have picked another signing certificate.
            configurationUser.ShowDialog((int)this.Handle);
            showCertifikatInfo();
        }

        private void btnZavri_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void eDokumentFrn_Shown(object sender, EventArgs e) {
            // InputData must be set before the form is shown, because its input is read here. With
            // no input there is nothing to display, and only the close button gets focus.
            if (string.IsNullOrEmpty(inputData.xmlInputData.Input)) {
                btnZavri.Focus();
            } else {
                panelPDFViewControl.pdfViewControl.ShowView(inputData.xmlInputData.Input);

                // The focused button follows ts. For example, ts -1 with Tsa enabled focuses the
                // timestamp button.
                if (ts == -1) {
                    if (configurationUser.configuration.SigningCertificate.Tsa)
                        btnEPaTS.Focus();
                    else
                        btnEPbezTS.Focus();
                } else if (ts == 0) {
                    btnEPbezTS.Focus();
                } else {
                    btnEPaTS.Focus();
                }
            }
        }

        private void btnEPaTS_Click(object sender, EventArgs e) {
            // Refresh paints the wait message at once, because SignaturePDF runs synchronously on
            // the UI thread and would otherwise block repainting until it returns.
            lblInfo.Visible = true;
            lblInfo.Refresh();
            // The last argument, true, requests a timestamp. On failure the form stays open so the
            // user can try again or close.
            SafePDF.SignPDF password = new SafePDF.SignPDF(eDokumentSQL, this, configurationUser, inputData, true);
            if (password.SignaturePDF()) {
                resultEP = true;
                this.Close();
            } else {
                lblInfo.Visible = false;
                lblInfo.Refresh();
            }
        }

        private void btnEPbezTS_Click(object sender, EventArgs e) {
            lblInfo.Visible = true;
            lblInfo.Refresh();
            // Same flow as the timestamp button, with false requesting a signature without a
            // timestamp.
            SafePDF.SignPDF password = new SafePDF.SignPDF(eDokumentSQL, this, configurationUser, inputData, false);
            if (password.SignaturePDF()) {
                resultEP = true;
                this.Close();
            } else {
                lblInfo.Visible = false;
                lblInfo.Refresh();
            }
        }

        private void eDokumentFrn_KeyDown(object sender, KeyEventArgs e) {
            // Forwards form key presses to the PDF viewer's own key handling.
            panelPDFViewControl.pdfViewControl.MyKeyDown(sender, e);
        }

        protected override FormPreferencesWrapper SaveUserPreferences() {
            Tools.TraceHelper.WriteLine(this, "+", "SaveUserPreferences");
            FormPreferencesWrapper w = null;
            try {
                // The base class creates the wrapper with the form's own settings. The panel then
                // adds its zoom entries, and the wrapper is saved once more afterwards.
                w = base.SaveUserPreferences();
                if (w != null) {
                    panelPDFViewControl.SaveUserPreferences(w);

                    w.Save();
                }
            } catch (Exception excp) {
                Tools.TraceHelper.WriteLine(this, "x", "SaveUserPreferences", excp);
            }
            Tools.TraceHelper.WriteLine(this, "-", "SaveUserPreferences");
            return w;
        }

        protected override FormPreferencesWrapper RestoreUserPreferences() {
            Tools.TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
            FormPreferencesWrapper w = null;
            try {
                // Zoom settings are restored only when the base class returns a wrapper. Errors
                // are logged, and the wrapper, possibly null, is still returned.
                w = base.RestoreUserPreferences();
                if (w != null) {
                    panelPDFViewControl.RestoreUserPreferences(w);
                }

            } catch (Exception excp) {
                Tools.TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", excp);
            }
            Tools.TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
            return w;
        }
    }
}
