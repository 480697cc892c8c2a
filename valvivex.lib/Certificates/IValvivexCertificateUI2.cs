using System;

namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Dialog výběru certifikátu z úložiště
    /// </summary>
    public interface IValvivexCertificateUI2
    {
        ICertificateSelector CreateCertificateSelector();

        ICertificateSelector LoadCertificateSelector(string options);

        ICertificateDescriptor SelectCertificateFromRepository(IntPtr dlgOwner, ICertificateDescriptor preferred, ICertificateSelector selector, ICertificateRepository repository, string caption);
    }
}
