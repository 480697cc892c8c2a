/*
 * Shows a certificate in a read-only, borderless text box that fills the control. Setting either
 * Certificate or Detailed redraws the text through show. The single-line form gives the subject's
 * and issuer's simple names and the expiry date. The detailed form lists one field per line and
 * adds key usage through the Certificate wrapper. With no certificate, a fixed message is shown.
 */
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace EDokument.Tools.UI.Certifikaty
{
    /// <summary>
    /// Údaje certifikátu: jeden řádek (komu, vydavatel, platnost) nebo s Detailed celý výpis.
    /// </summary>
    public class CertificateViewer : UserControl
    {
        private X509Certificate2 certificate;
        private TextBox text;

        public CertificateViewer()
        {
            text = new TextBox();
            text.Name = "txtCertificate";
            text.ReadOnly = true;
            text.BorderStyle = BorderStyle.None;
            text.Dock = DockStyle.Fill;
            this.Controls.Add(text);
        }

        /// <summary>
        /// Celý výpis na více řádků.
        /// </summary>
        public bool Detailed
        {
            get { return text.Multiline; }
            // The TextBox's Multiline flag is the only storage for this setting, and setting it
            // redraws at once.
            set { text.Multiline = value; show(); }
        }

        public X509Certificate2 Certificate
        {
            get { return certificate; }
            // Every assignment redraws, even when the same certificate is set again.
            set { certificate = value; show(); }
        }

        private void show()
        {
            if (certificate == null)
            {
                text.Text = "Není vybrán certifikát.";
            }
            else if (!Detailed)
            {
                // GetNameInfo with false reads the subject and with true the issuer; {2:d} is the
                // short date in the current culture.
                text.Text = string.Format("{0}, vydal {1}, platný do {2:d}", certificate.GetNameInfo(X509NameType.SimpleName, false),
                    certificate.GetNameInfo(X509NameType.SimpleName, true), certificate.NotAfter);
            }
            else
            {
                // The certificate is wrapped only to read its KeyUsage text.
                EDokument.Tools.Certifikaty.Certificate cert = new EDokument.Tools.Certifikaty.CertificateHelper().CertificateFromX509Certificate(certificate);
                // The lines are joined with CRLF, which a multiline TextBox shows as line breaks.
                text.Text = string.Join("\r\n", new string[] {
                    "Vydáno pro: " + certificate.Subject,
                    "Vydavatel: " + certificate.Issuer,
                    "Sériové číslo: " + certificate.SerialNumber,
                    "Platnost od: " + certificate.NotBefore,
                    "Platnost do: " + certificate.NotAfter,
                    "Otisk: " + certificate.Thumbprint,
                    "Použití klíče: " + cert.KeyUsage });
            }
        }
    }
}
