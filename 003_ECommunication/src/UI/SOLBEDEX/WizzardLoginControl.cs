/*
 * Wizard login page for the SOLBEDEX portal. Its properties carry the URL, the HTTPS certificate
 * digest, the credentials and the remember options in and out of the text boxes and check boxes.
 * Pressing Login creates a new CommunicationSession and runs Session.Login on a BackgroundWorker.
 * On success the returned invoice template is stored and OnNext is raised; on failure the error
 * message is shown in the state label and the page stays. Session and ReturnedInvoiceTemplate are
 * what later pages read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.SOLBEDEX;
using ECommunication.SOLBEDEX.XML;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Stranka pruvodce SOLBEDEX s prihlasenim (PIN, PIN2, heslo, e-mail, poznamka). Prihlaseni bezi
    /// na pozadi; po nem jde dal se session a vzorem faktury z portalu.
    /// </summary>
    internal class WizzardLoginControl : WizzardBaseContentControl
    {
        private readonly Label lblUrl = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label lblState = new Label { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly TextBox txtPIN = new TextBox();
        private readonly TextBox txtPIN2 = new TextBox();
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox txtEmail = new TextBox();
        private readonly TextBox txtComment = new TextBox();
        private readonly CheckBox chkRememberData = new CheckBox { Text = "Zapamatovat přihlašovací údaje", AutoSize = true };
        private readonly CheckBox chkRememberPassword = new CheckBox { Text = "Zapamatovat heslo", AutoSize = true };
        /// <summary>
        /// Runs the login off the UI thread; its IsBusy state is exposed as IsLogging.
        /// </summary>
        private readonly BackgroundWorker backgroundLogin = new BackgroundWorker();
        /// <summary>
        /// The AlcatrazPassword setter keeps this non-null, so the fallback in btnNext_Click never
        /// passes null.
        /// </summary>
        private string _alcatrazPassword = string.Empty;

        /// <summary>
        /// Raised by the Delete password button, with a new CancelEventArgs each time.
        /// </summary>
        public event CancelEventHandler DeletePasswordClicked;

        public WizzardLoginControl()
        {
            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddField(fields, "PIN:", txtPIN);
            AddField(fields, "PIN2:", txtPIN2);
            AddField(fields, "Heslo:", txtPassword);
            AddField(fields, "E-mail:", txtEmail);
            AddField(fields, "Poznámka:", txtComment);
            FlowLayoutPanel buttons = WizzardButtons.Create(
                WizzardButtons.New("Přihlásit", btnNext_Click),
                WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty)),
                WizzardButtons.New("Nastavení", (s, e) => OnSettings(EventArgs.Empty)),
                WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty)),
                WizzardButtons.New("Smazat heslo", (s, e) => { if (DeletePasswordClicked != null) DeletePasswordClicked(this, new CancelEventArgs()); }));
            buttons.Controls.Add(chkRememberPassword);
            buttons.Controls.Add(chkRememberData);
            // The Fill field table is added first, so docking leaves it the space not taken by the
            // docked labels and the button panel.
            Controls.Add(fields);
            Controls.Add(lblUrl);
            Controls.Add(lblState);
            Controls.Add(buttons);
            // The worker receives the credentials as a string array in the order PIN, PIN2,
            // password, as built in btnNext_Click, and passes Login's result out through e.Result.
            backgroundLogin.DoWork += (s, e) =>
            {
                string[] credentials = (string[])e.Argument;
                e.Result = Session.Login(credentials[0], credentials[1], credentials[2]);
            };
            backgroundLogin.RunWorkerCompleted += backgroundLogin_RunWorkerCompleted;
        }

        private static void AddField(TableLayoutPanel fields, string label, TextBox box)
        {
            // Each call fills one row of the two-column table, with the label in the first column
            // and the box in the second.
            box.Width = 250;
            fields.Controls.Add(new Label { Text = label, AutoSize = true });
            fields.Controls.Add(box);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The old template is cleared first, so a failed attempt cannot leave the result of an
            // earlier login behind.
            ReturnedInvoiceTemplate = null;
            lblState.Text = "Přihlašuji...";
            // Each attempt uses a new session for the current URL and digest, replacing any
            // previous one.
            Session = new CommunicationSession(Url);
            Session.TrustedHttpsCertificateDigest = TrustedHttpsCertificateDigest;
            // An empty password field falls back to the stored Alcatraz password, which is itself
            // empty when none is stored.
            string password = string.IsNullOrEmpty(Password) ? AlcatrazPassword : Password;
            backgroundLogin.RunWorkerAsync(new[] { PIN, PIN2, password });
        }

        private void backgroundLogin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this event on the UI thread that started it, so the labels
            // can be set here. On error the page stays and ReturnedInvoiceTemplate remains null.
            if (e.Error != null)
            {
                lblState.Text = e.Error.Message;
                return;
            }
            lblState.Text = string.Empty;
            // The worker result is taken as the invoice template that Login returned.
            ReturnedInvoiceTemplate = (Faktura)e.Result;
            OnNext(EventArgs.Empty);
        }

        public bool IsLogging
        {
            get { return backgroundLogin.IsBusy; }
        }

        /// <summary>
        /// Session po prihlaseni; pouzije ji stranka odeslani.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommunicationSession Session { get; private set; }

        /// <summary>
        /// Vzor faktury, ktery portal vratil pri prihlaseni.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura ReturnedInvoiceTemplate { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Url
        {
            // An empty label means no URL, so the getter returns null rather than an empty string.
            get { return lblUrl.Text.Length == 0 ? null : lblUrl.Text; }
            set { lblUrl.Text = value ?? string.Empty; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TrustedHttpsCertificateDigest { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PIN { get { return txtPIN.Text; } set { txtPIN.Text = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PIN2 { get { return txtPIN2.Text; } set { txtPIN2.Text = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Password { get { return txtPassword.Text; } set { txtPassword.Text = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Email { get { return txtEmail.Text; } set { txtEmail.Text = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Comment { get { return txtComment.Text; } set { txtComment.Text = value; } }

        /// <summary>
        /// Heslo ulozene v Alcatrazu; prazdne, kdyz zadne neni.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AlcatrazPassword
        {
            get { return _alcatrazPassword; }
            set { _alcatrazPassword = value ?? string.Empty; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RememberData { get { return chkRememberData.Checked; } set { chkRememberData.Checked = value; } }

        /// <summary>
        /// True only when the box is both checked and enabled, so AllowRememberPassword set to
        /// false overrides a ticked box. For example, Checked true with Enabled false gives false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RememberPassword { get { return chkRememberPassword.Checked && chkRememberPassword.Enabled; } set { chkRememberPassword.Checked = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowRememberPassword { get { return chkRememberPassword.Enabled; } set { chkRememberPassword.Enabled = value; } }

        /// <summary>
        /// Puts the focus on PIN while it is empty, otherwise on the password box.
        /// </summary>
        public void UpdateFocus()
        {
            (string.IsNullOrEmpty(PIN) ? txtPIN : txtPassword).Focus();
        }
    }
}
