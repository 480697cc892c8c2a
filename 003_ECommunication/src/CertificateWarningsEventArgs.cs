using System;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using VALVIVEX.Tools;
using valvivex.lib.Certificates;
using ECommunication.Properties;
using VALVIVEX.Tools.Certificates;

namespace ECommunication
{
    /// <summary>
    /// Arguments for certificate warning event.
    /// </summary>
    public class CertificateWarningsEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets array of certificate warnings.
        /// </summary>
        public CertificateWarning[] Warnings { get; set; }
    }

    /// <summary>
    /// Implements ICertificateInfo and properties needed for issuing warnings
    /// </summary>
    internal class CertificateWarningHelper : ICertificateInfo
    {
        /// <summary>
        /// Private and reachable only through this(), so every instance is built from a
        /// certificate.
        /// </summary>
        private CertificateWarningHelper() { }

        /// <summary>
        /// Constructor with certificate
        /// </summary>
        /// <param name="certificate">certificate</param>
        public CertificateWarningHelper(X509Certificate2 certificate)
            : this()
        {
            // NotAfter is in local time, which matches the DateTime.Now comparisons in Validate.
            ExpirationDate = certificate.NotAfter;
            Issuer = certificate.Issuer;
            // The true argument takes the name from the issuer, not the subject.
            IssuerCN = certificate.GetNameInfo(X509NameType.SimpleName, true);
            SerialNumber = certificate.SerialNumber;
            IsQualifiedCertificate = GetIsQualifiedCertificate(certificate);
            // This must run after IssuerCN is assigned, because the test flag is derived from it.
            IsTestCertificate = GetIsTestCertificate(IssuerCN);
        }

        /// <summary>
        /// Gets expiration date of certificate
        /// </summary>
        public DateTime ExpirationDate { get; private set; }

        /// <summary>
        /// Gets value indicating that certificate is test certificate
        /// </summary>
        public Boolean IsTestCertificate { get; private set; }

        /// <summary>
        /// Gets value indicating that certificate is qualified certificate
        /// </summary>
        public Boolean IsQualifiedCertificate { get; private set; }

        /// <summary>
        /// Gets issuer common name
        /// </summary>
        public String IssuerCN { get; private set; }

        /// <summary>
        /// Gets serial number
        /// </summary>
        public String SerialNumber { get; private set; }

        /// <summary>
        /// Gets certificate issuer 
        /// </summary>
        public String Issuer { get; private set; }
        /// <summary>
        /// Gets certificate string 
        /// </summary>
        public String CertificateString { get { return string.Format(Resources.CERTIFICATE_INFO_FORMAT, IssuerCN, SerialNumber); } }

        /// <summary>
        /// Gets certificate test warning
        /// </summary>
        /// <returns>Always null</returns>
        public String GetTestCertificateWarning()
        {
            return null;
        }

        /// <summary>
        /// Gets a value indicating the certificate is a valid qualified certificate
        /// </summary>
        /// <param name="certificate">The certificate</param>
        /// <returns>True if it is qualified certificate.</returns>
        /// <remarks>Check is based on presence of QC statement in the certificate extensions (OID = 1.3.6.1.5.5.7.1.3)</remarks>
        public static Boolean GetIsQualifiedCertificate(X509Certificate2 certificate)
        {
            // The indexer returns null when the OID is absent. Only the extension's presence is
            // checked, not its content.
            return certificate.Extensions["1.3.6.1.5.5.7.1.3"] != null;
        }

        /// <summary>
        /// Gets a value indicating the certificate is a valid certificate for testing purposes.
        /// </summary>
        /// <param name="certificate">The certificate</param>
        /// <returns>True if it is test certificate.</returns>
        public static Boolean GetIsTestCertificate(X509Certificate2 certificate)
        {
            return GetIsTestCertificate(certificate.GetNameInfo(X509NameType.SimpleName, true));
        }

        /// <summary>
        /// Gets a value indicating the certificate is a valid certificate for testing purposes.
        /// </summary>
        /// <param name="cnIssuerName">The issuer common name</param>
        /// <returns>True if it is test certificate.</returns>
        private static bool GetIsTestCertificate(string cnIssuerName)
        {
            // This matches any issuer CN containing "test" in any letter case, for example "My
            // TEST CA".
            Regex rgx = new Regex(@"[\S\s]*test[\S\s]*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return rgx.IsMatch(cnIssuerName);
        }

        /// <summary>
        /// Validates passed certificate and returns array of warnings
        /// </summary>
        /// <param name="certificate">certificate</param>
        /// <param name="warningValidation">warning validation</param>
        /// <returns>Returns validated warnings</returns>
        internal static CertificateWarning[] Validate(X509Certificate2 certificate, CertificateValidationEnum warningValidation)
        {
            // With no flags set, the result is null rather than an empty array, so callers must
            // handle null.
            if (warningValidation == 0)
                return null;

            List<CertificateWarning> warnings = new List<CertificateWarning>();

            CertificateWarningHelper helper = new CertificateWarningHelper(certificate);
            // Expired and will-expire-soon are exclusive when Expired is requested. If only
            // WillExpireSoon is set, an already expired certificate falls into the soon check,
            // because the negative remaining time is below the threshold.
            if (warningValidation.HasFlag(CertificateValidationEnum.Expired) && helper.ExpirationDate < DateTime.Now)
            {
                warnings.Add(CertificateWarning.ExpiredWarning(string.Format(Resources.CERTIFICATES_EXPIRED_DATE_0, helper.ExpirationDate)));
            }
            else if (warningValidation.HasFlag(CertificateValidationEnum.WillExpireSoon))
            {
                // A setting of 0 or less disables this warning. Example: with 30 days set, a
                // certificate expiring in 10 days gets the warning.
                Int32 beforeDays = ApplicationSettings.CertificatesExpirationWarningDaysBefore;
                if ((beforeDays > 0) && ((helper.ExpirationDate - DateTime.Now) < new TimeSpan(beforeDays, 0 , 0 , 0)))
                {
                    warnings.Add(CertificateWarning.CreateWillExpireSoonWarning(string.Format(Resources.CERTIFICATE_WILL_EXPIRE_SOON_DATE_0, helper.ExpirationDate)));
                }
            }

            // The test and qualified checks are independent of the expiry checks, so one
            // certificate can collect several warnings.
            if (warningValidation.HasFlag(CertificateValidationEnum.TestCertificate) && helper.IsTestCertificate)
            {
                warnings.Add(CertificateWarning.TestCertificateWarning(Resources.TEST_CERTIFICATE_PURPOSE_INFO, ApplicationSettings.Instance.CertificatesHelpUrl));
            }

            if (warningValidation.HasFlag(CertificateValidationEnum.QualifiedCertificate) && helper.IsQualifiedCertificate)
            {
                warnings.Add(CertificateWarning.QualifiedCertificateWarning(Resources.QUALIFIED_CERTIFICATE_PURPOSE_INFO, ApplicationSettings.Instance.CertificatesHelpUrl));
            }
            
            // Returns an empty array when flags are set but nothing applies.
            return warnings.ToArray();
        }
    }
}
