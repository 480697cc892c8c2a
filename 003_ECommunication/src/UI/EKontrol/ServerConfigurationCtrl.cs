/*
 * Edits the B2B service address of a ServerSettings object in place and shows its authentication
 * certificate. Typing writes straight into the bound object, to the test or the production address
 * depending on UsesTestUrls. The Advanced button opens a dialog on the same object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunicationServer.Configuration;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Nastavení přímého spojení se službami B2B: adresa služeb (ostrá nebo testovací) a certifikát;
    /// podrobnosti v ServerAdvancedConfigurationFrm.
    /// </summary>
    internal class ServerConfigurationCtrl : UserControl
    {
        private readonly Label lblUrl = new Label { Text = "Adresa služeb B2B:", Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox txtUrl = new TextBox { Dock = DockStyle.Top };
        private readonly Label lblCertificate = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Button btnAdvanced = new Button { Text = "Upřesnit...", Dock = DockStyle.Top, AutoSize = true };
        private ServerSettings _configuration;

        public ServerConfigurationCtrl()
        {
            // Top-docked controls are laid out from the end of the list, so the address label
            // comes first and the button last.
            Controls.AddRange(new Control[] { btnAdvanced, lblCertificate, txtUrl, lblUrl });
            txtUrl.TextChanged += delegate
            {
                if (_configuration == null) return;
                if (UsesTestUrls) _configuration.B2BTestUrl = txtUrl.Text; else _configuration.B2BUrl = txtUrl.Text;
            };
            btnAdvanced.Click += delegate
            {
                if (_configuration != null) ServerAdvancedConfigurationFrm.ShowDialog(this, _configuration);
            };
        }

        /// <summary>
        /// Changing this alone does not refresh the shown address; Configuration must be assigned
        /// again.
        /// </summary>
        public bool UsesTestUrls { get; set; }

        public ServerSettings Configuration
        {
            get { return _configuration; }
            set
            {
                // Assigned before the text box is filled, because filling it raises TextChanged,
                // which writes the shown address back into this new object.
                _configuration = value;
                txtUrl.Text = value == null ? String.Empty : (UsesTestUrls ? value.B2BTestUrl : value.B2BUrl);
                lblCertificate.Text = "Certifikát: " + (value == null || value.AuthenticationCertificateInfo == null ? "-" : value.AuthenticationCertificateInfo.ToString());
            }
        }
    }
}
