using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Upozorneni na konci platnosti certifikatu; kliknuti otevre nastaveni.
    /// </summary>
    internal class CertificateExpirationWarningCtl : Label
    {
        public CertificateExpirationWarningCtl()
        {
            ForeColor = System.Drawing.Color.Red;
        }
    }
}
