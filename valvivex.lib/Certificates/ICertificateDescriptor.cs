/*
 * Read-only description of a certificate: issuer, serial, subject, thumbprint, validity window,
 * key usages, friendly name and whether a private key is present.
 */
using System;

namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Popis certifikátu
    /// </summary>
    public interface ICertificateDescriptor
    {
        string EnhancedKeyUsage { get; }

        string FriendlyName { get; }

        bool HasPrivateKey { get; }

        string Issuer { get; }

        string KeyUsage { get; }

        DateTime NotAfter { get; }

        DateTime NotBefore { get; }

        string SerialNumber { get; }

        string Subject { get; }

        string Thumbprint { get; }
    }
}
