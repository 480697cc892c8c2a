/*
 * A user control, hosted on a parent form, that edits the user's sending settings. The
 * UserProperties and ConfUser setters fill the boxes, and btnOK_Click validates them and writes
 * them back through confUser.FromConfigurationForm, so the ConfUser setter must run before OK is
 * used. The chosen certificate is held in the cert field: the ConfUser setter and the certificate
 * picker replace it, and doplnPopisCertifikat renders it into the read-only certificate box.
 * Branch codes are resolved to names through ConfUser.NajdiPobockuCSSZ on OK, after the branch
 * picker and when the code box is validated. Closing works by setting DialogResult on the parent
 * form.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using VALVIVEX.Tools.Certificates;
using valvivex.lib.Certificates;
using valvivex.eneschopenka.Persistor;

using valvivex.eneschopenka.UI.InformationmessageBox;
using InformationMessageBox = ECommunication.UI.InformationMessageBox;

namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    public partial class CtrConfig : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Object given to the UserProperties setter; only its ICPE number and user name are copied
        /// into read-only boxes.
        /// </summary>
        UserProperties userProperties;
        /// <summary>
        /// Configuration object given to the ConfUser setter; btnOK_Click writes the validated
        /// values into it, so it must be set before OK is clicked.
        /// </summary>
        ConfUser confUser;
        /// <summary>
        /// Currently chosen certificate, identified only by issuer and serial number; null until
        /// the ConfUser setter or the picker supplies one.
        /// </summary>
        ICertificateInfo cert;

        public CtrConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once the control sits on its form, so ParentForm is expected to be non-null here
        /// for the button registration below.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // predavani stisku Enter a ESC rodicovskemu formulari,
            // do vlastnosti formulare se propise funkce pro tlacitka
            ParentForm.AcceptButton = btnOK;
            ParentForm.CancelButton = btnCancel;
        }

        private void btnAboutApp_Click(object sender, EventArgs e)
        {
            // The resource text stores line breaks as a backslash followed by n; these are turned
            // into real newlines before the module version is formatted into placeholder 0.
            InformationMessageBox.ShowModal(
                this,
                String.Format(Properties.Resources.PRODUCT_VERSION_0.Replace("\\n", "\n"), UIHelper.PnModuleVersion),
                Properties.Resources.INFORMATION_ABOUT_PRODUCT);
        }

        #region - properties -

        /// <summary>
        /// Write-only; it only fills the display boxes and changes nothing that OK saves.
        /// </summary>
        internal UserProperties UserProperties
        {
            set
            {
                userProperties = value;

                txtIcpe.Text = userProperties.Icpe.ToString();
                // Pads the number to eight digits with leading zeros, so 1234 is shown as
                // 00001234; a value of eight or more digits is left as is, because PadLeft never
                // truncates.
                if (txtIcpe.Text.Length < 8)
                {
                    txtIcpe.Text = txtIcpe.Text.PadLeft(8, '0');
                }

                txtUzivatel.Text = userProperties.UserJmeno;
            }
        }

        /// <summary>
        /// Write-only; it copies every stored setting into the controls, rebuilds cert and selects
        /// one server button. Setting it again overwrites whatever the user has typed.
        /// </summary>
        internal ConfUser ConfUser
        {
            set
            {
                TraceHelper.WriteLine(this, "+", "set_ConfUser");

                confUser = value;
                txtPobockaCsszNaz.Text = confUser.PobockaCsszNaz;
                txtPobockaCsszKod.Text = confUser.PobockaCsszKod;
                txtMail.Text = confUser.NoticeMail;
                // The integer goes into a four-digit mask box, so 42 is shown as 42 and later
                // parsed back by btnOK_Click.
                txtCislovatPnOd.Text = confUser.CislovatPnOd.ToString();
                txtTextTiskDil2b.Text = confUser.TextTiskDil2b;

                // cert is replaced only when a certificate is stored; with none, the earlier value
                // (null on first use) stays.
                if (confUser.Certificate != null)
                {
                    TraceHelper.WriteLine(this, "", "set_ConfUser", "cert info");
                    cert = new CertificateInfo(confUser.Certificate.Issuer, confUser.Certificate.SerialNumber);
                }

                // server odesílání
                foreach (Control cnt in pnlServerId.Controls)
                {
                    if (cnt is RadioButton)
                    {
                        ((RadioButton)cnt).Checked = false;
                    }
                }
                // All radio buttons were cleared just above, so exactly one ends up checked; any
                // ServerId not listed here, Ostry1 included, selects the first live server button.
                switch (confUser.ServerId)
                {
                    case DataTableIcpeServerId.Ostry2: rdbServerIdOstry2.Checked = true; break;
                    case DataTableIcpeServerId.Test1: rdbServerIdTestovaci1.Checked = true; break;
                    case DataTableIcpeServerId.Test2: rdbServerIdTestovaci2.Checked = true; break;
                    default: rdbServerIdOstry1.Checked = true; break;
                }

                // Runs last so that the description reflects the cert set above.
                doplnPopisCertifikat();

                TraceHelper.WriteLine(this, "-", "set_ConfUser");
            }
        }

        #endregion

        #region - metody -

        /// <summary>
        /// Doplní informace o certifikátu uživatele
        /// </summary>
        void doplnPopisCertifikat()
        {
            TraceHelper.WriteLine(this, "+", "doplnPopisCertifikat");

            // A missing cert, or one with a blank issuer or serial, counts as not selected and
            // shows the fixed placeholder text.
            if (cert == null || String.IsNullOrWhiteSpace(cert.Issuer) || String.IsNullOrWhiteSpace(cert.SerialNumber))
            {
                TraceHelper.WriteLine(this, "", "doplnPopisCertifikat", "none");
                txtCertifikat.Text = "Není vybrán";
            }
            else
            {
                CertificateTools certHelper = new CertificateTools();
                // The personal store is read again on every call, so the description follows the
                // store's current contents.
                CertificateCollection certCol = certHelper.LoadCertificatesFromPersonalStore();
                TraceHelper.WriteLine(this, "", "doplnPopisCertifikat", "LoadCertificatesFromPersonalStore");

                int certIndex = certCol.IndexOf(cert);
                StringBuilder sb = new StringBuilder();
                // If the certificate is in the store, the box shows three lines: subject CN,
                // issuer CN and expiry.
                if (certIndex >= 0)
                {
                    sb.AppendLine(certCol[certIndex].SubjectCN);
                    sb.AppendLine(certCol[certIndex].IssuerCN);
                    sb.AppendLine(certCol[certIndex].NotAfter.ToString());
                }
                else
                { // certifikat nebyl nalezen
                    // If it is not in the store, only the saved issuer and serial are known. The
                    // issuer is cut to its first 150 characters, so a 200-character issuer shows
                    // 150, and the serial follows on its own line.
                    if (cert.Issuer.Length > 150)
                    {
                        sb.Append(cert.Issuer.Substring(0, 150));
                    }
                    else
                    {
                        sb.Append(cert.Issuer);
                    }
                    sb.AppendLine();
                    sb.Append("SN: ");
                    sb.Append(cert.SerialNumber);
                }
                txtCertifikat.Text = sb.ToString();
            }
            
            TraceHelper.WriteLine(this, "-", "doplnPopisCertifikat");
        }


        #endregion
        #region - udalosti -

        /// <summary>
        /// Checks the inputs in a fixed order and stops at the first failure with an error box,
        /// leaving the form open: branch code, numbering start parse, its range, then e-mail
        /// format. Values are saved and the form closed with OK only when all checks pass and any
        /// test-server choice is confirmed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnOK_Click");

            String okres = "";
            int cislovatPnOd = 0;
            // The mask keeps only digits, so an empty box fails TryParse and leaves cislovatPnOd
            // at 0; the empty check below lets that through, and 0 is saved. Input 42 parses to
            // 42.
            bool cislovatPnOdIsNumber = int.TryParse(txtCislovatPnOd.Text, out cislovatPnOd);

            // An empty branch code skips the lookup and is saved empty; a non-empty code must be
            // found in the list.
            if (!String.IsNullOrWhiteSpace(txtPobockaCsszKod.Text) &&
                !ConfUser.NajdiPobockuCSSZ(txtPobockaCsszKod.Text, out okres))
            {
                MessageBox.Show(
                    UIHelper.WindowFromHandle(this.Handle),
                    "Pobočka ČSSZ nebyla nalezena v číselníku.",
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                TraceHelper.WriteLine(this, "+", "btnOK_Click");
                return;
            }

            if (!String.IsNullOrWhiteSpace(txtCislovatPnOd.Text) && !cislovatPnOdIsNumber)
            {
                MessageBox.Show(
                    UIHelper.WindowFromHandle(this.Handle),
                    "Hodnotu číselná řada pn od nelze převést na číslo.",
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                TraceHelper.WriteLine(this, "+", "btnOK_Click");
                return;
            }

            // Both bounds are inclusive: 0 and 9000 pass, and 9001 is rejected.
            if (cislovatPnOd < 0)
            {
                MessageBox.Show(
                    UIHelper.WindowFromHandle(this.Handle),
                    "Číselná řada pn by měla začínat nulou (nebo jedničkou).",
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                TraceHelper.WriteLine(this, "+", "btnOK_Click");
                return;
            }

            if (cislovatPnOd > 9000)
            {
                MessageBox.Show(
                    UIHelper.WindowFromHandle(this.Handle),
                    "Číselná řada pn by neměla začínat větším číslem než 9000.",
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                TraceHelper.WriteLine(this, "+", "btnOK_Click");
                return;
            }

            // The e-mail is optional; only a non-empty value is tested, and the pattern is applied
            // to the trimmed text.
            if (!String.IsNullOrWhiteSpace(txtMail.Text))
            {
                Regex vzorRegularMail = new Regex(@"^(?!\.)[a-zA-Z\d!#$%&'*+\-/=?^_`{|}~]+(\.[a-zA-Z\d!#$%&'*+\-/=?^_`{|}~]+)*@((?!-)[a-zA-Z\d\-]+(?<!-)\.)+[a-zA-Z]{2,}");
                if (!vzorRegularMail.IsMatch(txtMail.Text.Trim()))
                {
                    MessageBox.Show(
                        UIHelper.WindowFromHandle(this.Handle),
                        "E-mail pro notifikaci není ve správném formátu.",
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    TraceHelper.WriteLine(this, "+", "btnOK_Click");
                    return;
                }
            }

            TraceHelper.WriteLine(this, "", "btnOK_Click", "pobocka ok");

            bool serverIdValid = true;
            // Either test server needs confirmation. Only Yes proceeds; No and Cancel both leave
            // the form open with nothing saved.
            if (rdbServerIdTestovaci1.Checked || rdbServerIdTestovaci2.Checked)
            {
                serverIdValid = false;
                if (MessageBox.Show(
                    UIHelper.WindowFromHandle(this.Handle),
                    "Testovací server je určen pouze pro softwarové firmy k ověření technologie.\n" +
                    "Opravdu chcete používat testovací server?",
                    "",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    serverIdValid = true;
                }
            }

            if (serverIdValid)
            {
                // This mapping mirrors the switch in the ConfUser setter, with Ostry1 as the
                // fallback when no other button is checked.
                DataTableIcpeServerId selectedServerId = DataTableIcpeServerId.Ostry1;
                if (rdbServerIdOstry2.Checked)
                {
                    selectedServerId = DataTableIcpeServerId.Ostry2;
                }
                else if (rdbServerIdTestovaci1.Checked)
                {
                    selectedServerId = DataTableIcpeServerId.Test1;
                }
                else if (rdbServerIdTestovaci2.Checked)
                {
                    selectedServerId = DataTableIcpeServerId.Test2;
                }

                // The branch code and e-mail are passed as they stand in the boxes, and the
                // numbering start as the parsed integer.
                confUser.FromConfigurationForm(
                    txtPobockaCsszKod.Text,
                    txtMail.Text,
                    cislovatPnOd,
                    cert,
                    selectedServerId,
                    txtTextTiskDil2b.Text);

                // Setting DialogResult on a modal form closes it, so no explicit Close is needed
                // here.
                ParentForm.DialogResult = DialogResult.OK;
            }

            TraceHelper.WriteLine(this, "+", "btnOK_Click");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written to confUser, so every edit made in the control is discarded.
            ParentForm.DialogResult = DialogResult.Cancel;
            ParentForm.Close();
        }

        private void btnCiselnikPobocek_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnCiselnikPobocek_Click");

            // Opens the branch list with the current code preselected. On OK the chosen code is
            // trimmed into the box and its name looked up; the lookup's result flag is ignored, so
            // the name box takes whatever the out value holds.
            using (CiselnikOkresuFrm fCiselnikOkresu = new CiselnikOkresuFrm("Pobočky ČSSZ"))
            {
                fCiselnikOkresu.PobockaCsszKod = txtPobockaCsszKod.Text;

                TraceHelper.WriteLine(this, "", "btnCiselnikPobocek_Click", "show dialog");
                if (fCiselnikOkresu.ShowDialog(UIHelper.WindowFromHandle(this.Handle)) == DialogResult.OK)
                {
                    txtPobockaCsszKod.Text = fCiselnikOkresu.PobockaCsszKod.Trim();

                    String okres = "";
                    TraceHelper.WriteLine(this, "", "btnCiselnikPobocek_Click", "najdi pobocku cssz");
                    ConfUser.NajdiPobockuCSSZ(txtPobockaCsszKod.Text, out okres);
                    txtPobockaCsszNaz.Text = okres;
                }
            }

            TraceHelper.WriteLine(this, "-", "btnCiselnikPobocek_Click");
        }

        /// <summary>
        /// Fires after the code box loses focus and passes validation, so a hand-typed code
        /// refreshes the branch name just as the picker does.
        /// </summary>
        private void txtPobockaCsszKod_Validated(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "txtPobockaCsszKod_Validated");

            String okres = "";
            ConfUser.NajdiPobockuCSSZ(txtPobockaCsszKod.Text, out okres);
            txtPobockaCsszNaz.Text = okres;

            TraceHelper.WriteLine(this, "-", "txtPobockaCsszKod_Validated");
        }

        private void btnVyberCertifikat_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnVyberCertifikat_Click");

            // The picker is preselected with the current cert, or with an empty CertificateInfo
            // when none is set.
            valvivex.eneschopenka.Tools.UI.Certifikaty.CertificateHelper certUIHelper = new valvivex.eneschopenka.Tools.UI.Certifikaty.CertificateHelper();
            CertificateTools certHelper = new CertificateTools();
            CertificateInfo certInfo = null;
            if (cert == null || String.IsNullOrWhiteSpace(cert.Issuer) || String.IsNullOrWhiteSpace(cert.SerialNumber))
            {
                certInfo = new CertificateInfo();    
            }
            else
            {
                certInfo = certHelper.CreateCertificateInfo(cert.Issuer, cert.SerialNumber);
            }

            Certificate certificate = null;
            TraceHelper.WriteLine(this, "", "btnVyberCertifikat_Click", "SelectCertificateFromPersonalStore");
            certificate = certUIHelper.SelectCertificateFromPersonalStore(certInfo, "Certifikáty", Handle);
            // A cancelled picker returns null and leaves the old cert in place.
            if (certificate != null)
            {
                TraceHelper.WriteLine(this, "", "btnVyberCertifikat_Click", "new cert info");
                cert = new CertificateInfo(certificate.Issuer, certificate.SerialNumber);
            }

            TraceHelper.WriteLine(this, "", "btnVyberCertifikat_Click", "dopln popis certifikatu");
            // The description is refreshed either way, but the follow-up notice appears only after
            // a new certificate is chosen.
            doplnPopisCertifikat();
            TraceHelper.WriteLine(this, "", "btnVyberCertifikat_Click", "zobraz info o nahlaseni");
            if (certificate != null)
            {
                InformationMessageBoxCert.ShowModal(this);
            }

            TraceHelper.WriteLine(this, "-", "btnVyberCertifikat_Click");
        }
        #endregion

        #region - promene pro povolene zadavani textu -
        /// <summary>
        /// One flag per box, true until that box's first Enter; the flags belong to each control
        /// instance.
        /// </summary>
        private bool cislovatPnOdFirstEnter = true;
        private bool pobockaCsszKodFirstEnter = true;
        private bool mailFirstEnter = true;
        #endregion
        #region - udalosti pro povolene zadavani textu -
        /// <summary>
        /// On the first focus only, the caret goes to the start with nothing selected, so typing
        /// into the masked box begins at its first position; later entries keep the default focus
        /// behaviour.
        /// </summary>
        private void txtCislovatPnOd_Enter(object sender, EventArgs e)
        {
            if (cislovatPnOdFirstEnter)
            {
                this.txtCislovatPnOd.Select();
                this.txtCislovatPnOd.SelectionStart = 0;
                this.txtCislovatPnOd.SelectionLength = 0;
                cislovatPnOdFirstEnter = false;
            }
        }

        private void txtPobockaCsszKod_Enter(object sender, EventArgs e)
        {
            // Same first-entry caret placement for the three-digit branch code mask.
            if (pobockaCsszKodFirstEnter)
            {
                this.txtPobockaCsszKod.Select();
                this.txtPobockaCsszKod.SelectionStart = 0;
                this.txtPobockaCsszKod.SelectionLength = 0;
                pobockaCsszKodFirstEnter = false;
            }
        }

        private void txtMail_Enter(object sender, EventArgs e)
        {
            // Same first-entry caret placement for the e-mail box; the flag then stays false for
            // the life of the control.
            if (mailFirstEnter)
            {
                this.txtMail.Select();
                this.txtMail.SelectionStart = 0;
                this.txtMail.SelectionLength = 0;
                mailFirstEnter = false;
            }
        }
        #endregion
    }
}
