/*
 * Finds the X509 certificate described by an ICertificateInfo, first in the process-wide
 * ExternalStore list and then in the current user's personal store. A non-empty HashString makes
 * the search match by certificate hash; otherwise issuer and serial number must both match. A hit
 * in the external list is returned as the list's own object, and a hit in the system store as a
 * new X509Certificate2 built from it. When nothing matches, the result is null.
 */
using valvivex.eneschopenka.logger;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Class providing access to the certificate store.
    /// </summary>
    [ComVisible(false)]
    public class CertStoreHelper
    {
        /// <summary>
        /// Get External store of certificates
        /// </summary>
        [ComVisible(false)]
        public static List<X509Certificate2> ExternalStore { get; set; }

        /// <summary>
        /// Gets the certificate from store.
        /// </summary>
        /// <param name="certificateInfo">The certificate information.</param>
        /// <returns>X509Certificate2.</returns>
        /// <exception cref="ApplicationException"></exception>
        public X509Certificate2 GetCertificateFromStore(ICertificateInfo certificateInfo)
        {
            X509Certificate2 certificate = null;

            // Prehledame externe uloziste certifikatu
            if (ExternalStore != null)
            {
                // Issuer and serial are compared ignoring case in the external list. The store
                // search below compares the issuer exactly and the serial only after upper-casing
                // both sides.
                certificate = ExternalStore.Find(X => string.IsNullOrEmpty(certificateInfo.HashString)
                                        ? string.Equals(X.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase)
                                        && string.Equals(X.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase)
                                        : certificateInfo.HashString.Equals(X.GetCertHashString(), StringComparison.OrdinalIgnoreCase)
                                  );

                if (certificate != null)
                {
                    return certificate;
                }
            }

            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes a missing store an error, which the catch below turns
                // into ApplicationException.
                store.Open(OpenFlags.OpenExistingOnly);

                if (string.IsNullOrEmpty(certificateInfo.HashString))
                {
                    foreach (X509Certificate2 cert in store.Certificates)
                    {
                        if (cert.Issuer == certificateInfo.Issuer &&
                            cert.SerialNumber.ToUpper() == certificateInfo.SerialNumber.ToUpper())
                        {
                            // The match is returned as a new X509Certificate2 object rather than
                            // the collection's own instance.
                            certificate = new X509Certificate2(cert);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 cert in store.Certificates)
                    {
                        if (cert.GetCertHashString().ToUpper() == certificateInfo.HashString.ToUpper())
                        {
                            certificate = new X509Certificate2(cert);
                            break;
                        }
                    }
                }

                // Reaching this line without a match returns null.
                return certificate;
            }
            catch (Exception ex)
            {
                // The error is logged and replaced by ApplicationException, whose message ends
                // with the original message; the original exception is not attached as inner.
                Logger.Exception(ex, System.Reflection.MethodBase.GetCurrentMethod(), false);
                throw new ApplicationException("Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou." + ex.Message.ToString());
            }
            finally
            {
                // The store is closed on every exit from the try, both after a search and on the
                // error path.
                if (store != null)
                    store.Close();
            }
        }
    }
}
