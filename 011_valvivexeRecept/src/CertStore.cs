/*
 * Finds a certificate by one match rule, searching first the static ExternalStore list and then
 * the current user's personal store.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.eRecept
{
    /// <summary>
    /// Přístup k úložišti certifikátů.
    /// </summary>
    [ComVisible(false)]
    public class CertStore
    {
        /// <summary>
        /// Externí úložiště certifikátů; prohledá se před osobním úložištěm uživatele.
        /// </summary>
        public static List<X509Certificate2> ExternalStore { get; set; }

        /// <summary>
        /// Certifikát podle otisku, bez otisku podle vydavatele a sériového čísla; null, když není.
        /// </summary>
        public X509Certificate2 GetCertificateFromStore(ICertificateInfo certificateInfo)
        {
            // With a non-empty HashString only the thumbprint is compared; otherwise Issuer and
            // SerialNumber must both match. Every comparison ignores case, so a lower-case hex
            // thumbprint still matches.
            Predicate<X509Certificate2> shoda = x => string.IsNullOrEmpty(certificateInfo.HashString)
                ? string.Equals(x.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase)
                  && string.Equals(x.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase)
                : certificateInfo.HashString.Equals(x.GetCertHashString(), StringComparison.OrdinalIgnoreCase);

            // A null ExternalStore is skipped. Otherwise the first match in list order is returned
            // as the list's own object, and an error thrown here is outside the try below.
            X509Certificate2 certificate = ExternalStore?.Find(shoda);
            if (certificate != null)
                return certificate;

            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open fail instead of creating the store when it does not
                // exist; that failure is caught below.
                store.Open(OpenFlags.OpenExistingOnly);
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    // A match is returned as a new X509Certificate2 built from the store's entry,
                    // unlike the external list, which hands back its own object.
                    if (shoda(cert))
                        return new X509Certificate2(cert);
                }
                return null;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "GetCertificateFromStore", ex);
                // Any failure in opening or searching the store is traced and rethrown as
                // ApplicationException, with the original message appended to the text.
                throw new ApplicationException("Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou." + ex.Message);
            }
            finally
            {
                // Runs on every exit, including a return from inside the loop; store is null only
                // if the X509Store constructor threw.
                store?.Close();
            }
        }
    }
}
