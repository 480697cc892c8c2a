/*
 * Supplies localized texts from the VzpMailboxesResources set as static string properties of the
 * shared Resources class. Like the eKontrola part, it lazily creates its own ResourceManager, here
 * over the VzpMailboxesResources base name, and stores it in a static field. Every property asks
 * that manager for the entry keyed by the property's own name in resourceCulture. Nothing else is
 * computed; each property is a single lookup made anew on every read.
 */
using System.Resources;

namespace ECommunication.Properties {

    /// <summary>
    /// Texty stahování a zobrazení zpráv schránky VZP (texty ve VzpMailboxesResources.resx).
    /// </summary>
    internal partial class Resources {

        /// <summary>
        /// Cached manager for VzpMailboxesResources, separate from the eKontrola one. It is null
        /// until VzpMailboxesResourceManager is first read, then assigned once and reused by every
        /// property in this part.
        /// </summary>
        private static ResourceManager vzpMailboxesResourceMan;

        /// <summary>
        /// Uses the same lazy pattern as EKontrolResourceManager. Because the two managers read
        /// different resource sets, a key that exists only in EKontrolResources returns null when
        /// looked up here, and the reverse.
        /// </summary>
        internal static ResourceManager VzpMailboxesResourceManager {
            get {
                if (vzpMailboxesResourceMan == null) {
                    // The constructor only records the base name and assembly. If no
                    // VzpMailboxesResources set is embedded under that exact name, the error
                    // appears as MissingManifestResourceException on the first GetString, which
                    // every text property in this part would then throw.
                    vzpMailboxesResourceMan = new ResourceManager("ECommunication.Properties.VzpMailboxesResources", typeof(Resources).Assembly);
                }
                return vzpMailboxesResourceMan;
            }
        }

        /// <summary>
        /// Each property uses its own name as the case-sensitive key and resourceCulture as the
        /// culture. A missing key yields null, and a missing culture falls back through parent
        /// cultures to the neutral resources.
        /// </summary>
        internal static string ACTION_CANCELLED_BY_USER {
            get { return VzpMailboxesResourceManager.GetString("ACTION_CANCELLED_BY_USER", resourceCulture); }
        }

        /// <summary>
        /// Returned exactly as stored; the getter adds nothing, so whatever syntax the consuming
        /// control expects has to be written in the resx entry itself.
        /// </summary>
        internal static string ALL_FILES_DIALOG_FILTER {
            get { return VzpMailboxesResourceManager.GetString("ALL_FILES_DIALOG_FILTER", resourceCulture); }
        }

        internal static string ATTACHMENT {
            get { return VzpMailboxesResourceManager.GetString("ATTACHMENT", resourceCulture); }
        }

        /// <summary>
        /// This key and the longer one below are distinct entries. A null from either means that
        /// exact key is missing for every culture in the fallback chain.
        /// </summary>
        internal static string AUTHENTICATION_CERTIFICATE_IS_REQUIRED {
            get { return VzpMailboxesResourceManager.GetString("AUTHENTICATION_CERTIFICATE_IS_REQUIRED", resourceCulture); }
        }

        internal static string AUTHENTICATION_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED {
            get { return VzpMailboxesResourceManager.GetString("AUTHENTICATION_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED", resourceCulture); }
        }

        /// <summary>
        /// The trailing underscore is part of the key, so BINARY_DATA_ and BINARY_DATA would be
        /// separate entries; the property name and the resx name must be changed together.
        /// </summary>
        internal static string BINARY_DATA_ {
            get { return VzpMailboxesResourceManager.GetString("BINARY_DATA_", resourceCulture); }
        }

        internal static string COLUMNS {
            get { return VzpMailboxesResourceManager.GetString("COLUMNS", resourceCulture); }
        }

        /// <summary>
        /// No values are filled in here; the getter returns the raw text, and any substitution
        /// happens where the caller uses it.
        /// </summary>
        internal static string COUNT_OF_ERRORS_0 {
            get { return VzpMailboxesResourceManager.GetString("COUNT_OF_ERRORS_0", resourceCulture); }
        }

        internal static string CRITICAL_ERROR_DURING_TASK_EXECUTE_DESCRIPTION {
            get { return VzpMailboxesResourceManager.GetString("CRITICAL_ERROR_DURING_TASK_EXECUTE_DESCRIPTION", resourceCulture); }
        }

        internal static string CRITICAL_ERROR_DURING_TASK_EXECUTE_TIP {
            get { return VzpMailboxesResourceManager.GetString("CRITICAL_ERROR_DURING_TASK_EXECUTE_TIP", resourceCulture); }
        }

        internal static string CRITICAL_ERROR_OCCURRED {
            get { return VzpMailboxesResourceManager.GetString("CRITICAL_ERROR_OCCURRED", resourceCulture); }
        }

        internal static string DOWNLOADING_MESSAGES_ {
            get { return VzpMailboxesResourceManager.GetString("DOWNLOADING_MESSAGES_", resourceCulture); }
        }

        /// <summary>
        /// Each read repeats the GetString lookup, so code that reads this property once per item
        /// in a loop does one lookup per item unless it keeps the returned string.
        /// </summary>
        internal static string DOWNLOADING_MESSAGES_0_TO_1_OF_2_ {
            get { return VzpMailboxesResourceManager.GetString("DOWNLOADING_MESSAGES_0_TO_1_OF_2_", resourceCulture); }
        }

        internal static string DOWNLOADING_MESSAGE_0_OF_1_ {
            get { return VzpMailboxesResourceManager.GetString("DOWNLOADING_MESSAGE_0_OF_1_", resourceCulture); }
        }

        internal static string DOWNLOADING_MESSAGE_LIST_ {
            get { return VzpMailboxesResourceManager.GetString("DOWNLOADING_MESSAGE_LIST_", resourceCulture); }
        }

        internal static string DOWNLOAD_STOPPED_AFTER_0_ERRORS {
            get { return VzpMailboxesResourceManager.GetString("DOWNLOAD_STOPPED_AFTER_0_ERRORS", resourceCulture); }
        }

        internal static string ERROR_CONFIRMING_MESSAGES {
            get { return VzpMailboxesResourceManager.GetString("ERROR_CONFIRMING_MESSAGES", resourceCulture); }
        }

        internal static string ERROR_CONFIRMING_MESSAGE_0 {
            get { return VzpMailboxesResourceManager.GetString("ERROR_CONFIRMING_MESSAGE_0", resourceCulture); }
        }

        internal static string ERROR_DOWNLOADING_MESSAGES {
            get { return VzpMailboxesResourceManager.GetString("ERROR_DOWNLOADING_MESSAGES", resourceCulture); }
        }

        internal static string ERROR_DOWNLOADING_MESSAGE_0 {
            get { return VzpMailboxesResourceManager.GetString("ERROR_DOWNLOADING_MESSAGE_0", resourceCulture); }
        }

        internal static string ERROR_DOWNLOADING_MESSAGE_LIST_REQUEST {
            get { return VzpMailboxesResourceManager.GetString("ERROR_DOWNLOADING_MESSAGE_LIST_REQUEST", resourceCulture); }
        }

        internal static string ERROR_PARSING_MESSAGES {
            get { return VzpMailboxesResourceManager.GetString("ERROR_PARSING_MESSAGES", resourceCulture); }
        }

        internal static string ERROR_PARSING_MESSAGE_0 {
            get { return VzpMailboxesResourceManager.GetString("ERROR_PARSING_MESSAGE_0", resourceCulture); }
        }

        internal static string ERROR_PARSING_MESSAGE_LIST_RESPONSE {
            get { return VzpMailboxesResourceManager.GetString("ERROR_PARSING_MESSAGE_LIST_RESPONSE", resourceCulture); }
        }

        internal static string ERROR_SIGNING_CONFIRMATION_OF_MESSAGE_0 {
            get { return VzpMailboxesResourceManager.GetString("ERROR_SIGNING_CONFIRMATION_OF_MESSAGE_0", resourceCulture); }
        }

        internal static string ERROR_SIGNING_MESSAGE_LIST_REQUEST {
            get { return VzpMailboxesResourceManager.GetString("ERROR_SIGNING_MESSAGE_LIST_REQUEST", resourceCulture); }
        }

        internal static string ERROR_SIGNING_REQUEST_FOR_MESSAGE_0 {
            get { return VzpMailboxesResourceManager.GetString("ERROR_SIGNING_REQUEST_FOR_MESSAGE_0", resourceCulture); }
        }

        internal static string EXCEPTION_PARSING_MESSAGE_0 {
            get { return VzpMailboxesResourceManager.GetString("EXCEPTION_PARSING_MESSAGE_0", resourceCulture); }
        }

        /// <summary>
        /// The FILE_0_ properties are separate keys; the getter does not pick among them, so the
        /// caller chooses which one to show.
        /// </summary>
        internal static string FILE_0_SAVE_SECURITY_EXCEPTION {
            get { return VzpMailboxesResourceManager.GetString("FILE_0_SAVE_SECURITY_EXCEPTION", resourceCulture); }
        }

        internal static string FILE_0_SAVE_SHARING_VIOLATION_EXCEPTION {
            get { return VzpMailboxesResourceManager.GetString("FILE_0_SAVE_SHARING_VIOLATION_EXCEPTION", resourceCulture); }
        }

        internal static string FILE_0_UNAUTHORIZED_ACCESS_EXCEPTION {
            get { return VzpMailboxesResourceManager.GetString("FILE_0_UNAUTHORIZED_ACCESS_EXCEPTION", resourceCulture); }
        }

        internal static string FILE_CONTAINED_BAD_DATA {
            get { return VzpMailboxesResourceManager.GetString("FILE_CONTAINED_BAD_DATA", resourceCulture); }
        }

        internal static string FILE_DOESNOT_EXIST_OR_IS_EMPTY {
            get { return VzpMailboxesResourceManager.GetString("FILE_DOESNOT_EXIST_OR_IS_EMPTY", resourceCulture); }
        }

        internal static string INVALID_SERVICE_INPUT_PARAMETERS {
            get { return VzpMailboxesResourceManager.GetString("INVALID_SERVICE_INPUT_PARAMETERS", resourceCulture); }
        }

        internal static string LIST_ {
            get { return VzpMailboxesResourceManager.GetString("LIST_", resourceCulture); }
        }

        internal static string MESSAGE_WITHOUT_MESSAGE_TYPE {
            get { return VzpMailboxesResourceManager.GetString("MESSAGE_WITHOUT_MESSAGE_TYPE", resourceCulture); }
        }

        internal static string MESSAGE_WITHOUT_PAYLOAD {
            get { return VzpMailboxesResourceManager.GetString("MESSAGE_WITHOUT_PAYLOAD", resourceCulture); }
        }

        /// <summary>
        /// Spelling inside a key, such as SUCCESSFULY here, must be kept exactly; correcting it
        /// only in the property or only in the resx makes the lookup return null.
        /// </summary>
        internal static string REQUEST_WAS_ACCEPTED_SUCCESSFULY {
            get { return VzpMailboxesResourceManager.GetString("REQUEST_WAS_ACCEPTED_SUCCESSFULY", resourceCulture); }
        }

        internal static string SERVER_RETURNED_ERROR_0 {
            get { return VzpMailboxesResourceManager.GetString("SERVER_RETURNED_ERROR_0", resourceCulture); }
        }

        internal static string SIGNING_CERTIFICATE_IS_REQUIRED {
            get { return VzpMailboxesResourceManager.GetString("SIGNING_CERTIFICATE_IS_REQUIRED", resourceCulture); }
        }

        internal static string SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED {
            get { return VzpMailboxesResourceManager.GetString("SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED", resourceCulture); }
        }

        internal static string SIGNING_MESSAGE_LIST_REQUEST_ {
            get { return VzpMailboxesResourceManager.GetString("SIGNING_MESSAGE_LIST_REQUEST_", resourceCulture); }
        }

        internal static string VZP_ATTACHMENT_CONTAINS_EMPTY_DOCUMENT {
            get { return VzpMailboxesResourceManager.GetString("VZP_ATTACHMENT_CONTAINS_EMPTY_DOCUMENT", resourceCulture); }
        }

        internal static string VZP_ATTACHMENT_TEMPORARY_NAME {
            get { return VzpMailboxesResourceManager.GetString("VZP_ATTACHMENT_TEMPORARY_NAME", resourceCulture); }
        }

        internal static string VZP_ATTACHMENT_UNKNOWN_TYPE_0 {
            get { return VzpMailboxesResourceManager.GetString("VZP_ATTACHMENT_UNKNOWN_TYPE_0", resourceCulture); }
        }

        /// <summary>
        /// A text like the others, read from the resource set, not from any mailbox data.
        /// </summary>
        internal static string VZP_MAILBOX_ID {
            get { return VzpMailboxesResourceManager.GetString("VZP_MAILBOX_ID", resourceCulture); }
        }

        internal static string VZP_MAILBOX_NAME {
            get { return VzpMailboxesResourceManager.GetString("VZP_MAILBOX_NAME", resourceCulture); }
        }

        /// <summary>
        /// Names like this one are used as keys exactly as written, so the resx must contain an
        /// entry with the identical name.
        /// </summary>
        internal static string VZP_NEZNAMY_STAV_VYRIZENI_POZADAVKU_0 {
            get { return VzpMailboxesResourceManager.GetString("VZP_NEZNAMY_STAV_VYRIZENI_POZADAVKU_0", resourceCulture); }
        }

        internal static string VZP_RESPONSE_CHYBNE_VSTUPNI_PARAMETRY {
            get { return VzpMailboxesResourceManager.GetString("VZP_RESPONSE_CHYBNE_VSTUPNI_PARAMETRY", resourceCulture); }
        }

        internal static string VZP_RESPONSE_POZADAVEK_BYL_PRIJAT {
            get { return VzpMailboxesResourceManager.GetString("VZP_RESPONSE_POZADAVEK_BYL_PRIJAT", resourceCulture); }
        }

        internal static string VZP_TYP_ZPRACOVANI_SK {
            get { return VzpMailboxesResourceManager.GetString("VZP_TYP_ZPRACOVANI_SK", resourceCulture); }
        }

        /// <summary>
        /// Paired with VZP_TYP_ZPRACOVANI_SK; the two are independent lookups, and the getter does
        /// not choose between them.
        /// </summary>
        internal static string VZP_TYP_ZPRACOVANI_VK {
            get { return VzpMailboxesResourceManager.GetString("VZP_TYP_ZPRACOVANI_VK", resourceCulture); }
        }

        internal static string VZP_UID_IS_REQUIRED {
            get { return VzpMailboxesResourceManager.GetString("VZP_UID_IS_REQUIRED", resourceCulture); }
        }

        /// <summary>
        /// Lookups happen at read time, so if resourceCulture changes between two reads, the second
        /// read returns the text for the new culture without rebuilding the manager.
        /// </summary>
        internal static string WANT_TO_SEND_EXCEPTION_QUESTION {
            get { return VzpMailboxesResourceManager.GetString("WANT_TO_SEND_EXCEPTION_QUESTION", resourceCulture); }
        }

        /// <summary>
        /// Key length is not a constraint; this long name is matched in full like every other key.
        /// </summary>
        internal static string VZP_ATTACHMENT_TYPE_NOT_SPECIFIED_WANT_OPEN_RAW_TEXT_QUESTION {
            get { return VzpMailboxesResourceManager.GetString("VZP_ATTACHMENT_TYPE_NOT_SPECIFIED_WANT_OPEN_RAW_TEXT_QUESTION", resourceCulture); }
        }

        internal static string VZP_NEZNAMY_TYP_ZPRACOVANI_0 {
            get { return VzpMailboxesResourceManager.GetString("VZP_NEZNAMY_TYP_ZPRACOVANI_0", resourceCulture); }
        }

        /// <summary>
        /// Sits out of alphabetical order, which has no effect: lookup is by key, not by position,
        /// so properties and resx entries may be ordered freely.
        /// </summary>
        internal static string INVALID_OR_UNSUPPORTED_RESPONSE_FORMAT_0 {
            get { return VzpMailboxesResourceManager.GetString("INVALID_OR_UNSUPPORTED_RESPONSE_FORMAT_0", resourceCulture); }
        }
    }
}
