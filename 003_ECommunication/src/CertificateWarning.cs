using ECommunication.Properties;
using System;

namespace ECommunication
{
    /// <summary>
    /// Warning for certificate
    /// </summary>
    public class CertificateWarning
    {
        /// <summary>
        /// Creates warning for certificate that will expire soon
        /// </summary>
        /// <param name="warningDetail">The warning detail</param>
        /// <returns>Warning of type CertificateWarning.WillExpireSoon</returns>
        public static CertificateWarning CreateWillExpireSoonWarning(string warningDetail)
        {
            // The warning text is localized from the type, while the detail comes from the caller.
            // MoreInfoUrl stays null.
            return new CertificateWarning
            {
                WarningType = CertificateWarningTypeEnum.WillExpireSoon,
                Warning = GetCertificateWarningText(CertificateWarningTypeEnum.WillExpireSoon),
                WarningDetail = warningDetail
            };
        }

        /// <summary>
        /// Creates warning for expired certificate
        /// </summary>
        /// <param name="warningDetail">The warning detail</param>
        /// <returns>Warning of type CertificateWarning.Expired</returns>
        public static CertificateWarning ExpiredWarning(string warningDetail)
        {
            // Like the expire-soon factory, this one leaves MoreInfoUrl null.
            return new CertificateWarning
            {
                WarningType = CertificateWarningTypeEnum.Expired,
                Warning = GetCertificateWarningText(CertificateWarningTypeEnum.Expired),
                WarningDetail = warningDetail
            };
        }

        /// <summary>
        /// Creates warning for testing certificate
        /// </summary>
        /// <param name="warningDetail">The warning detail</param>
        /// <param name="moreInfoUrl">URL for more information (eg. certificate help)</param>
        /// <returns>Warning of type CertificateWarning.IsTestCertificate</returns>
        public static CertificateWarning TestCertificateWarning(string warningDetail, string moreInfoUrl)
        {
            // Only the test and qualified warnings carry a MoreInfoUrl.
            return new CertificateWarning
            {
                WarningType = CertificateWarningTypeEnum.TestCertificate,
                Warning = GetCertificateWarningText(CertificateWarningTypeEnum.TestCertificate),
                WarningDetail = warningDetail,
                MoreInfoUrl = moreInfoUrl
            };
        }

        /// <summary>
        /// Creates warning for qualified certificate
        /// </summary>
        /// <param name="warningDetail">The warning detail</param>
        /// <param name="moreInfoUrl">URL for more information (eg. certificate help)</param>
        /// <returns>Warning of type CertificateWarning.IsQualifiedCertificate</returns>
        public static CertificateWarning QualifiedCertificateWarning(string warningDetail, string moreInfoUrl)
        {
            return new CertificateWarning
            {
                WarningType = CertificateWarningTypeEnum.QualifiedCertificate,
                Warning = GetCertificateWarningText(CertificateWarningTypeEnum.QualifiedCertificate),
                WarningDetail = warningDetail,
                MoreInfoUrl = moreInfoUrl
            };
        }

        /// <summary>
        /// Type of warning
        /// </summary>
        public CertificateWarningTypeEnum WarningType { get; set; }

        /// <summary>
        /// Warning text
        /// </summary>
        public string Warning { get; set; }

        /// <summary>
        /// Warning details (may be specific to actual certificate)
        /// </summary>
        public string WarningDetail { get; set; }

        /// <summary>
        /// Additional info URL (optional)
        /// </summary>
        public string MoreInfoUrl { get; set; }

        /// <summary>
        /// Helper method for getting localized warning text.
        /// </summary>
        /// <param name="wType">Type of warning</param>
        /// <returns>Localized warning text</returns>
        private static string GetCertificateWarningText(CertificateWarningTypeEnum wType)
        {
            // Every CertificateWarningTypeEnum value needs a case here. A value without a case
            // makes its factory throw instead of returning a warning.
            switch (wType)
            {
                case CertificateWarningTypeEnum.WillExpireSoon:
                    return Resources.CERTIFICATE_WILL_EXPIRE_SOON;
                case CertificateWarningTypeEnum.Expired:
                    return Resources.CERTIFICATE_IS_EXPIRED;
                case CertificateWarningTypeEnum.TestCertificate:
                    return Resources.CERTIFICATE_IS_FOR_TEST_PURPOSES_ONLY;
                case CertificateWarningTypeEnum.QualifiedCertificate:
                    return Resources.CERTIFICATE_IS_QUALIFIED;
                default:
                    // This is reached only for enum values that have no localized text above.
                    throw new NotImplementedException(wType.ToString());
            }
        }
    }


}
