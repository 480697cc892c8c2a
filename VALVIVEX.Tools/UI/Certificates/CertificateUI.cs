/*
 * Shows a simple modal list of the current user's personal-store certificates that have a private
 * key and returns the one the user picks. It returns null when the dialog closes without OK or
 * nothing is selected. The preferred certificate, matched by issuer and serial number, is selected
 * at the start, otherwise the first entry. The result is taken from the array loaded before the
 * dialog opened.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// Výběr certifikátu s privátním klíčem z osobního úložiště uživatele (My); předvolený certifikát
    /// je v seznamu označen
    /// </summary>
    public static class CertificateUI
    {
        public static X509Certificate2 SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, IntPtr dlgOwner)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2[] certificates = store.Certificates.Cast<X509Certificate2>().Where(c => c.HasPrivateKey).ToArray();
                using (var form = new Form { Text = "Výběr certifikátu", Width = 560, Height = 320, StartPosition = FormStartPosition.CenterParent })
                using (var list = new ListBox { Dock = DockStyle.Fill })
                using (var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK })
                {
                    list.Items.AddRange(certificates.Select(c => (object)(c.Subject + " | " + c.Issuer + " | " + c.SerialNumber)).ToArray());
                    // Issuer must match exactly, while the serial number is compared ignoring
                    // case, so hex serial text in upper or lower case matches.
                    int preferred = preferredCertificate == null ? -1 : Array.FindIndex(certificates,
                        c => c.Issuer == preferredCertificate.Issuer && string.Equals(c.SerialNumber, preferredCertificate.SerialNumber, StringComparison.OrdinalIgnoreCase));
                    list.SelectedIndex = preferred >= 0 ? preferred : (certificates.Length > 0 ? 0 : -1);
                    form.Controls.Add(list);
                    form.Controls.Add(ok);
                    form.AcceptButton = ok;
                    // A zero handle, or a handle that is not a .NET control, gives a null owner;
                    // ShowDialog then uses the active window.
                    IWin32Window owner = dlgOwner == IntPtr.Zero ? null : Control.FromHandle(dlgOwner);
                    if (form.ShowDialog(owner) != DialogResult.OK || list.SelectedIndex < 0)
                        return null;
                    // This index is valid because the list items were added in the same order as
                    // the certificates array.
                    return certificates[list.SelectedIndex];
                }
            }
        }
    }
}
