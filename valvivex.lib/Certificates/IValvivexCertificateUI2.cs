/*
 * Lets the user pick a certificate: selectors are created or loaded from XML, then a dialog
 * filters a repository through one.
 */
using System;

namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Výběr certifikátu uživatelem
    /// </summary>
    public interface IValvivexCertificateUI2
    {
        ICertificateSelector CreateCertificateSelector();

        ICertificateSelector LoadCertificateSelector(string selectorXml);

        ICertificateDescriptor SelectCertificateFromRepository(IntPtr dlgOwner, string message, ICertificateSelector selector, ICertificateRepository repository, string caption);
    }
}
