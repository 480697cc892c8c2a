using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;

namespace ECommunication.UI
{
    /// <summary>
    /// Server predlozil certifikat, kteremu system neduveruje: ukaze ho a zepta se, zda mu
    /// duverovat a operaci zopakovat.
    /// </summary>
    internal class HttpsCertificateResolverForm : FormBase
    {
        public static void ResolveProblem(IWin32Window owner, UserWebException exception, X509Certificate2 certificate, string url, out bool ignoreError)
        {
            if (certificate == null)
                throw exception;
            string text = string.Format(Properties.Resources.HTTPS_CERTIFICATE_NOT_TRUSTED_0_1_2_3,
                url, certificate.Subject, certificate.Issuer, certificate.GetCertHashString());
            ignoreError = MessageBox.Show(owner, text, Properties.Resources.WARNING,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }
    }
}
