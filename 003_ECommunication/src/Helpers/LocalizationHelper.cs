/*
 * Turns enum values into user-facing text by looking up a resource named from a fixed prefix plus
 * the value's name, in the culture set on Resources.
 */
using ECommunication.BookOfSubmissions;
using ECommunication.Properties;

namespace ECommunication.Helpers
{
    /// <summary>
    /// Texty vyctovych hodnot pro uzivatele; hodnota bez textu se ukaze svym jmenem.
    /// </summary>
    internal static class LocalizationHelper
    {
        /// <summary>
        /// For a value named X with prefix SubmissionType_, the key is SubmissionType_X; GetString
        /// returns null for a missing key, so the plain name X is shown instead.
        /// </summary>
        private static string Format(string prefix, object value)
        {
            return Resources.ResourceManager.GetString(prefix + value, Resources.Culture) ?? value.ToString();
        }

        public static string FormatSubmissionType(SubmissionTypeEnum type)
        {
            return Format("SubmissionType_", type);
        }

        public static string FormatInvoiceType(InvoiceType type)
        {
            return Format("InvoiceType_", type);
        }

        public static string FormatSubmissionState(SubmissionStateEnum state)
        {
            return Format("SubmissionState_", state);
        }
    }
}
