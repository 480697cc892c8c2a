/*
 * Reads PortalZP defaults from the shared ApplicationSettings singleton, looking them up again on
 * every call, so nothing is cached and settings changed at runtime take effect at once.
 * Per-company values come from a lookup by company code, and a company with no specific entry
 * yields null. The common-zone URLs switch between test and production values based on the
 * debug-mode flag.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using ECommunication.Configuration;

namespace ECommunication.PortalZP
{
    static class Defaults
    {
        public static string GetDefaultUrl(string companyCode)
        { 
            // The lookup may return null when no specific defaults exist for this code, which is
            // why the result is checked before use.
            ECommunication.Configuration.PortalZpSpecificDefaults specificDefaults = ApplicationSettings.Instance.Defaults.PortalZP.GetSpecificDefaults(companyCode);
            if (specificDefaults != null) return specificDefaults.URL;
            return null;
        }

        public static string GetDefaultResponseSignatureCertificateURL(string hicCode)
        {
            ECommunication.Configuration.PortalZpSpecificDefaults specificDefaults = ApplicationSettings.Instance.Defaults.PortalZP.GetSpecificDefaults(hicCode);
            if (specificDefaults != null)
            {
                if (!string.IsNullOrEmpty(specificDefaults.ResponseSignatureCertificateURL))
                    return specificDefaults.ResponseSignatureCertificateURL;
                if (!string.IsNullOrEmpty(specificDefaults.URL))
                {
                    System.Uri repositoryUri = new System.Uri(specificDefaults.URL);
                    string createdUrl = repositoryUri.GetLeftPart(UriPartial.Authority);
                    // This check ensures that exactly one slash separates the authority from the
                    // appended file name.
                    if (!createdUrl.EndsWith("/")) createdUrl += "/";
                    createdUrl += "portal_sign.pem";
                    return createdUrl;
                }
            }
            return null;
        }

        public static string GetDefaultCommonZoneUrl()
        {
            // Debug mode selects the test endpoint, and the certificate URL below follows the same
            // switch.
            if (ApplicationSettings.Instance.IsDebugMode)
                return ApplicationSettings.Instance.Defaults.PortalZP.CommonZone.TestURL;
            return ApplicationSettings.Instance.Defaults.PortalZP.CommonZone.URL;
        }

        public static string GetDefaultCommonZoneResponseSignatureCertificateURL()
        {
            if (ApplicationSettings.Instance.IsDebugMode)
                return ApplicationSettings.Instance.Defaults.PortalZP.CommonZone.TestResponseSignatureCertificateURL;
            return ApplicationSettings.Instance.Defaults.PortalZP.CommonZone.ResponseSignatureCertificateURL;
        }

        public static string GetDefaultHealthInsuranceCompanyName(string companyCode)
        {
            return ApplicationSettings.GetDefaultNameForHic(companyCode);
        }

        public static bool DefaultSuppressCngProviderWarning
        {
            get { return ApplicationSettings.Instance.Defaults.PortalZP.SuppressCngProviderWarning; }
        }

        public static int DefaultMailboxRequestTimeout
        {
            get { return ApplicationSettings.Instance.Defaults.PortalZP.MailboxRequestTimeout; }
        }

        public static bool AllowExpiredClientCertificate
        {
            get { return ApplicationSettings.Instance.Defaults.PortalZP.AllowExpiredClientCertificate; }
        }

        public static PortalZPAuthenticationType DefaultAuthenticationType
        {
            get { return ApplicationSettings.Instance.Defaults.PortalZP.AuthenticationType; }
        }

        public static TimeSpan SmsCodeExpiration
        {
            // The setting is read as seconds, and values above 59 roll over into minutes. For
            // example, 90 gives 00:01:30.
            get { return new TimeSpan(0, 0, ApplicationSettings.Instance.Defaults.PortalZP.SmsCodeExpiration); }
        }

        public static int SubmissionAbortOfferTimeout
        {
            get { return ApplicationSettings.Instance.Defaults.PortalZP.SubmissionAbortOfferTimeout; }
        }

        public static ResponseSignatureVerificationType ResponseSignatureVerification
        {
            get { return ApplicationSettings.Instance.Defaults.PortalZP.ResponseSignatureVerification; }
        }
    }
}
