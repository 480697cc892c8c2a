/*
 * Wraps the iTextSharp OCSP client so that fetching a response can survive transient failures.
 * GetEncoded calls the same wrapped client up to three times, sleeping three seconds between
 * attempts. Only an IOException that IsRetryNeeded approves leads to another attempt.
 */
using System;

using System.Diagnostics;
using System.Reflection;
using System.Threading;
using iTextSharp.text.pdf;

namespace EDokument.SafePDF
{
    public class OcspRetryClient
    {
        /// <summary>
        /// Created once in the constructor and reused for every attempt.
        /// </summary>
        private OcspClientBouncyCastle client;

        /// <summary>
        /// Create ocsp client
        /// </summary>
        /// <param name="checkCert">Certificate to check.</param>
        /// <param name="rootCert">Issuer certificate.</param>
        /// <param name="url">OCSP responder address.</param>
        public OcspRetryClient(Org.BouncyCastle.X509.X509Certificate checkCert, Org.BouncyCastle.X509.X509Certificate rootCert, string url)
        {
            client = new OcspClientBouncyCastle(checkCert, rootCert, url);
        }

        /// <summary>
        /// Gets the encoded OCSP response, retrying up to twice after a delay.
        /// </summary>
        public byte[] GetEncoded()
        {
            byte[] ocsp;
            try
            {
                ocsp = client.GetEncoded();
            }
            catch (System.IO.IOException ex)
            {
                // An IOException that is not approved, or any other exception type, propagates at
                // once. A failure on the third attempt propagates unconditionally.
                if (IsRetryNeeded(ex, 1))
                {
                    Thread.Sleep(TimeSpan.FromSeconds(3));
                    try
                    {
                        ocsp = client.GetEncoded();
                    }
                    catch (System.IO.IOException ex1)
                    {
                        if (IsRetryNeeded(ex1, 2))
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(3));
                            ocsp = client.GetEncoded();
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    throw;
                }
            }

            return ocsp;
        }

        /// <summary>
        /// Decides if a retry is advised: the message reports status 1
        /// or the HResult, read by reflection, equals 1.
        /// </summary>
        public static bool IsRetryNeeded(System.IO.IOException ex, int retry)
        {
            // Each check is logged with its attempt number before the decision.
            Trace.WriteLine(string.Format("retry {0} | GetEncoded Hr {1}", retry, ex.ToString()));
            bool result = false;
            if ("Invalid status: 1".Equals(ex.Message))
            {
                result = true;
            }
            else
            {
                // 1.Equals(o) is true only when the boxed value is an int equal to 1. If the
                // property is not found, the result stays false.
                PropertyInfo pi = ex.GetType().GetProperty("HResult");
                if (pi != null)
                {
                    object o = pi.GetValue(ex, new object[] { });
                    if (1.Equals(o))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }
    }
}
