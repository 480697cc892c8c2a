/*
 * COM dual interface that lets a host turn server certificate validation off, register certificate
 * thumbprints and read the certificate the server presented last.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Rozhraní politiky důvěryhodnosti certifikátu serveru ČSSZ
    /// </summary>
    [ComVisible(true)]
    [Guid("3C5D1E2A-6B0F-4C8E-9A41-2F7D0B9E5C13")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IServerCertificatePolicy
    {
        bool BypassCertificateValidation { get; set; }
        void AddTrustedCertThumbprint(string thumbprint);
        X509Certificate LastServerCertificate { get; }
    }
}
