/*
 * Decides whether a server TLS certificate is accepted and remembers the last certificate
 * presented. Validate has the shape of a remote-certificate validation callback. It records the
 * certificate and then accepts it when bypass is on, when its hash matches a thumbprint added
 * through AddTrustedCertThumbprint, or when the platform reported no policy errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Třída ovlivňující kontrolu certifikátů
    /// </summary>
    [ComVisible(true)]

    [Description(@"Politika pre posudzovanie dôveryhodnosti certifikátov.")]
    [Guid("D5D6C803-42A1-4A34-877B-9CCEC3F91995")]
    [ClassInterface(ClassInterfaceType.None)] // Explicitní rozhraní
    public class ServerCertificatePolicy : IServerCertificatePolicy, IDisposable
    {
        /// <summary>
        /// Vypínač validace certifikátu
        /// </summary>
        public bool BypassCertificateValidation { get; set; }

        /// <summary>
        /// Compared case-insensitively against the certificate hash string. Entries are never null
        /// or empty because AddTrustedCertThumbprint rejects those, and duplicates are allowed.
        /// </summary>
        List<string> TrustedCertThumbprints { get; } = new List<string>();

        /// <summary>
        /// Přidá otisk (thumbprint) důvěryhodného certifikátu do seznamu.
        /// </summary>
        /// <param name="thumbprint">Otisk certifikátu.</param>
        public void AddTrustedCertThumbprint(string thumbprint)
        {
            if (String.IsNullOrEmpty(thumbprint))
            {
                throw new ArgumentNullException(nameof(thumbprint));
            }

            TrustedCertThumbprints.Add(thumbprint);
        }

        /// <summary>
        /// certifikát X509
        /// </summary>
        public X509Certificate2 LastServerCertificate { get; private set; }

        X509Certificate IServerCertificatePolicy.LastServerCertificate
        {
            get { return this.LastServerCertificate; }
        }

        internal bool Validate(object sender, X509Certificate certificate,
            X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            byte[] rawCertData = (certificate != null) ? certificate.GetRawCertData() : null;
            if (rawCertData != null)
            {
                // Stored before any decision, so callers can see the certificate even when bypass
                // accepts it or validation rejects it; a null certificate leaves the previous
                // value in place.
                this.LastServerCertificate = new X509Certificate2(rawCertData);
            }

            if (this.BypassCertificateValidation)
            {
                return true;
            }

            string certHashString = (certificate != null) ? certificate.GetCertHashString() : null;
            if (this.TrustedCertThumbprints.Contains(certHashString, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            // Reached only with bypass off and no thumbprint match; a null certificate also ends
            // up here.
            return (sslPolicyErrors == SslPolicyErrors.None);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            this.TrustedCertThumbprints.Clear();
            GC.SuppressFinalize(this);
        }
    }
}
