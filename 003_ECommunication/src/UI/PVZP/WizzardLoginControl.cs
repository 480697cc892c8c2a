/*
 * Login page of the wizard: four header values are shown in one label, the credential values pass
 * straight through to the embedded AuthParamsCtrl, and the two remember check boxes are exposed as
 * flags. "Odeslat" raises Next only when validation passes, while the other buttons raise Back,
 * Settings or Interrupt. A stored password is never put into the form, only signalled by a
 * watermark.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Stranka pruvodce PVZP s prihlasovacimi udaji (ICZ, uzivatel, heslo, poznamka) a volbou, zda si je
    /// zapamatovat.
    /// </summary>
    internal class WizzardLoginControl : WizzardBaseContentControl
    {
        private readonly Label lblHeader = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly AuthParamsCtrl authParams = new AuthParamsCtrl { Dock = DockStyle.Fill };
        private readonly CheckBox chkRememberData = new CheckBox { Text = "Zapamatovat přihlašovací údaje", AutoSize = true };
        private readonly CheckBox chkRememberPassword = new CheckBox { Text = "Zapamatovat heslo", AutoSize = true };
        /// <summary>
        /// Kept non-null: the AlcatrazPassword setter turns null into an empty string, so Length
        /// can be read without a check.
        /// </summary>
        private string _alcatrazPassword = string.Empty;
        private string _hicCode, _hicName, _hcpCode, _hcpUser;

        public event CancelEventHandler DeletePasswordClicked;

        public WizzardLoginControl()
        {
            // Re-raises the inner control's event with this page as sender and the same
            // CancelEventArgs, so Cancel set by a handler is visible to the inner control.
            authParams.DeletePasswordClicked += (s, e) => { if (DeletePasswordClicked != null) DeletePasswordClicked(this, e); };
            // With the right-to-left row, "Odeslat" sits rightmost and "Přerušit" leftmost of the
            // four buttons.
            FlowLayoutPanel buttons = WizzardButtons.Create(
                WizzardButtons.New("Odeslat", btnNext_Click),
                WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty)),
                WizzardButtons.New("Nastavení", (s, e) => OnSettings(EventArgs.Empty)),
                WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty)));
            // The check boxes are added after the buttons, so they continue the row to the left of
            // "Přerušit".
            buttons.Controls.Add(chkRememberPassword);
            buttons.Controls.Add(chkRememberData);
            // The Fill control is added before the header and the button row so that docking, done
            // from the last added control to the first, gives those their edges before authParams
            // takes the rest.
            Controls.Add(authParams);
            Controls.Add(lblHeader);
            Controls.Add(buttons);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // A null result means the data passed; any other string is the message to show, and
            // the page then stays where it is without raising Next.
            string error = authParams.ValidateData();
            if (error != null)
            {
                MessageBox.Show(this, error, Properties.Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OnNext(EventArgs.Empty);
        }

        private void RefreshHeader()
        {
            // Called by each of the four header setters; a null value formats as an empty string,
            // e.g. only the code "111" set gives "111 , IČZ , ".
            lblHeader.Text = string.Format("{0} {1}, IČZ {2}, {3}", _hicCode, _hicName, _hcpCode, _hcpUser);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthInsuranceCompanyCode { get { return _hicCode; } set { _hicCode = value; RefreshHeader(); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthInsuranceCompanyName { get { return _hicName; } set { _hicName = value; RefreshHeader(); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthCareProviderCode { get { return _hcpCode; } set { _hcpCode = value; RefreshHeader(); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HcpUser { get { return _hcpUser; } set { _hcpUser = value; RefreshHeader(); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HcpId { get { return authParams.HcpId; } set { authParams.HcpId = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string User { get { return authParams.User; } set { authParams.User = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Password { get { return authParams.Password; } set { authParams.Password = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Comment { get { return authParams.Comment; } set { authParams.Comment = value; } }

        /// <summary>
        /// Heslo ulozene v Alcatrazu; neukazuje se, jen se oznaci.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AlcatrazPassword
        {
            get { return _alcatrazPassword; }
            set
            {
                // Null is stored as an empty string, and only a non-empty value turns on the
                // watermark; the value itself is not passed to authParams.
                _alcatrazPassword = value ?? string.Empty;
                authParams.PasswordWatermark = _alcatrazPassword.Length == 0 ? string.Empty : "Heslo je uloženo.";
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RememberData { get { return chkRememberData.Checked; } set { chkRememberData.Checked = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RememberPassword { get { return chkRememberPassword.Checked && chkRememberPassword.Enabled; } set { chkRememberPassword.Checked = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowRememberPassword { get { return chkRememberPassword.Enabled; } set { chkRememberPassword.Enabled = value; } }

        public void UpdateFocus()
        {
            authParams.Focus();
        }
    }
}
