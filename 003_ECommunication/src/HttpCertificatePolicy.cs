using System;
using System.Diagnostics;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace ECommunication
{
    /// <summary>
    /// Provides certificate validation
    /// </summary>
    internal class HttpCertificatePolicy
    {
        /// <summary>
        /// Digest of the trusted server certificate.
        /// </summary>
        private volatile string _trustedCertificateDigest;
        /// <summary>
        /// These fields are volatile because the validation callback can run on a different thread
        /// from the readers of these properties.
        /// </summary>
        private volatile X509Certificate2 _lastServerCertificate;

        /// <summary>
        /// Default constructor
        /// </summary>
        public HttpCertificatePolicy()
        {
        }

        /// <summary>
        /// Certificate digest of server certificate. (ignores spaces and dashes)
        /// </summary>
        public string TrustedCertificateDigest
        {
            get { return _trustedCertificateDigest; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Example: "AB-CD EF" is stored as "ABCDEF". This matches the separator-free
                    // hex string from GetCertHashString. Null or empty values are stored as given.
                    value = Regex.Replace(value,"[- ]",string.Empty);
                }

                _trustedCertificateDigest = value;
            }
        }

        /// <summary>
        /// The last received server certificate (can be null)
        /// </summary>
        public X509Certificate2 LastServerCertificate { get { return _lastServerCertificate; } }

        /// <summary>Checks server certificate</summary>
        /// <param name="sender">Certificate validation event sender</param>
        /// <param name="certificate">Certificate used to authenticate the remote server</param>
        /// <param name="chain">chain</param>
        /// <param name="sslPolicyErrors">Policy errors</param>
        /// <returns>True if certificate and sslError match trusted values</returns>
        public virtual bool CertificateValidationMethod(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (certificate != null)
            {
                // The certificate is stored from its exported bytes and is recorded before the
                // policy check, so a rejected certificate is still available afterwards.
                _lastServerCertificate = new X509Certificate2(certificate.Export(X509ContentType.Cert));
            }

            //No policy errors - it's OK then
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            // With policy errors, the certificate is accepted only when its hash string equals the
            // trusted digest, ignoring case. A null digest never matches.
            Trace.WriteLine(string.Format("Certificate error: {0}", sslPolicyErrors));

            //Handling with policy errors
            return (certificate != null) && string.Equals(certificate.GetCertHashString(), TrustedCertificateDigest, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
