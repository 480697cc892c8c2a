/*
 * Gathers string keys as static fields whose values equal their own field names, so code refers to
 * a key through a field instead of repeating the literal text.
 */
namespace ECommunication
{
    /// <summary>
    /// Tato trída implicitne vyuziva jazykovou lokalizaci GUI casti vnitrni knihovy
    /// </summary>
    internal static class HelpParams
    {
        /// <summary>
        /// The fields are public static but not readonly, so any code in the assembly can reassign
        /// a key at run time, and every later use then reads the new value.
        /// </summary>
        public static string BOOK_OF_SUBMISSIONS = "BOOK_OF_SUBMISSIONS";
        public static string MAILBOX_MESSAGES = "MAILBOX_MESSAGES";
        public static string SETTINGS_FORM = "SETTINGS_FORM";
        public static string CNG_OS_WARNING = "CNG_OS_WARNING";
        public static string CERTIFICATE_WILL_EXPIRE_SOON_WARNING = "CERTIFICATE_WILL_EXPIRE_SOON_WARNING";
        public static string AT_LEAST_ONE_CERTIFICATE_WILL_EXPIRE_SOON_WARNING = "AT_LEAST_ONE_CERTIFICATE_WILL_EXPIRE_SOON_WARNING";
        public static string CNG_PROVIDER_WARNING = "CNG_PROVIDER_WARNING";
        public static string CERTIFICATE_IS_EXPIRED_WARNING = "CERTIFICATE_IS_EXPIRED_WARNING";
        public static string CERTIFICATE_IS_EXPIRED_ERROR = "CERTIFICATE_IS_EXPIRED_ERROR";
        public static string AT_LEAST_ONE_CERTIFICATE_IS_EXPIRED_WARNING = "AT_LEAST_ONE_CERTIFICATE_IS_EXPIRED_WARNING";
        public static string RESPONSE_SOLBEDEX_SUCCESS = "RESPONSE_SOLBEDEX_SUCCESS";
        public static string RESPONSE_SOLBEDEX_FAIL = "RESPONSE_SOLBEDEX_FAIL";
        public static string RESPONSE_PORTALZP_SUCCESS = "RESPONSE_PORTALZP_SUCCESS";
        public static string RESPONSE_PORTALZP_FAIL = "RESPONSE_PORTALZP_FAIL";
        public static string B2B_CERT_SUBJECTS_DONT_MATCH = "B2B_CERT_SUBJECTS_DONT_MATCH";
        public static string RESPONSE_PVZP_SUCCESS = "RESPONSE_PVZP_SUCCESS";
        public static string RESPONSE_PVZP_FAIL = "RESPONSE_PVZP_FAIL";
        public static string QUALIFIED_CERT_USED_FOR_AUTH_B2B = "QUALIFIED_CERT_USED_FOR_AUTH_B2B";
    }
}
