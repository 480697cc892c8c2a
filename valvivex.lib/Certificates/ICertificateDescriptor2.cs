using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Popis certifikátu i se samotným certifikátem
    /// </summary>
    public interface ICertificateDescriptor2 : ICertificateDescriptor
    {
        X509Certificate2 Certificate { get; }
    }
}
