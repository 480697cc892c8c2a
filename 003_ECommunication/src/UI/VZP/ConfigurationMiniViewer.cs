/*
 * Shows a read-only, three-line summary of one insurer's settings, rebuilt each time Settings is
 * assigned.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
    /// <summary>
    /// UserControl zobrazujici vybrana data z PortalVzpSpecificSettings (jen ke cteni, v kompaktni podobe).
    /// </summary>
    internal class ConfigurationMiniViewer : UserControl
    {
        private readonly Label lblInfo = new Label { Dock = DockStyle.Fill };
        private PortalVzpSpecificSettings _settings;

        public ConfigurationMiniViewer()
        {
            Controls.Add(lblInfo);
        }

        [DefaultValue(null), Bindable(true)]
        public PortalVzpSpecificSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                // Line one is the alternative portal URL when UseAlternativePortal is set, and the
                // regular URL otherwise. Lines two and three are the serial numbers of the signing
                // and access certificates, left empty when a certificate is missing so each value
                // keeps its line. Null settings clear the label.
                lblInfo.Text = value == null ? string.Empty : string.Join("\n",
                    value.UseAlternativePortal ? value.AlternativePortalURL : value.PortalURL,
                    value.SigningCertificateInfo == null ? string.Empty : value.SigningCertificateInfo.SerialNumber,
                    value.AuthenticationCertificateInfo == null ? string.Empty : value.AuthenticationCertificateInfo.SerialNumber);
            }
        }
    }
}
