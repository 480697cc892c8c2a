/*
 * Extends the Resources class with texts and bitmaps for the book of submissions and its settings.
 * Each string property looks up a key equal to its own name through the shared, lazily created
 * ResourceManager using resourceCulture, and each bitmap property loads an embedded PNG through
 * GetBitmap. Nothing is cached at this level, so every read goes back to the resource system.
 */
namespace ECommunication.Properties {

    // Texty knihy podani a nastaveni (Properties/Resources.resx).
    internal partial class Resources {

        /// <summary>
        /// The key literal must match the resx entry exactly; GetString returns null for an absent
        /// key rather than throwing, so a typo surfaces only as a missing text.
        /// </summary>
        internal static string NO_ROWS_IN_LIST {
            get { return ResourceManager.GetString("NO_ROWS_IN_LIST", resourceCulture); }
        }

        /// <summary>
        /// With Culture left null, ResourceManager falls back to the current UI culture, and
        /// entries absent from a localized set come from the neutral resources.
        /// </summary>
        internal static string PORTAL_ZP {
            get { return ResourceManager.GetString("PORTAL_ZP", resourceCulture); }
        }

        internal static string PORTAL_VZP {
            get { return ResourceManager.GetString("PORTAL_VZP", resourceCulture); }
        }

        internal static string PORTAL_SOLBEDEX {
            get { return ResourceManager.GetString("PORTAL_SOLBEDEX", resourceCulture); }
        }

        internal static string PORTAL_PVZP {
            get { return ResourceManager.GetString("PORTAL_PVZP", resourceCulture); }
        }

        /// <summary>
        /// Setting Resources.Culture affects the next read of every property here, since none keep
        /// a value; ResourceManager itself caches the loaded resource sets.
        /// </summary>
        internal static string CERTIFICATES_REGISTRATION_REQUEST_CONTENT {
            get { return ResourceManager.GetString("CERTIFICATES_REGISTRATION_REQUEST_CONTENT", resourceCulture); }
        }

        internal static string CERTIFICATE_REGISTRATION_REQUEST_CONTENT {
            get { return ResourceManager.GetString("CERTIFICATE_REGISTRATION_REQUEST_CONTENT", resourceCulture); }
        }

        internal static string NO_KDAVKA_FOR_THIS_SUBMISSION {
            get { return ResourceManager.GetString("NO_KDAVKA_FOR_THIS_SUBMISSION", resourceCulture); }
        }

        internal static string NO_FDAVKA_FOR_THIS_SUBMISSION {
            get { return ResourceManager.GetString("NO_FDAVKA_FOR_THIS_SUBMISSION", resourceCulture); }
        }

        internal static string NO_SERVER_RESPONSE_FOR_THIS_SUBMISSION {
            get { return ResourceManager.GetString("NO_SERVER_RESPONSE_FOR_THIS_SUBMISSION", resourceCulture); }
        }

        internal static string PROTOCOL_IS_EMPTY {
            get { return ResourceManager.GetString("PROTOCOL_IS_EMPTY", resourceCulture); }
        }

        internal static string SET_SUBMISSION_STATE_TO_SENT_BY_USER {
            get { return ResourceManager.GetString("SET_SUBMISSION_STATE_TO_SENT_BY_USER", resourceCulture); }
        }

        internal static string PROTOCOL {
            get { return ResourceManager.GetString("PROTOCOL", resourceCulture); }
        }

        internal static string SERVER_RESPONSE {
            get { return ResourceManager.GetString("SERVER_RESPONSE", resourceCulture); }
        }

        /// <summary>
        /// Keys are case-sensitive by default, so the mixed-case PrintSolbedex and PrintPvzp keys
        /// must keep this exact casing in the resx file.
        /// </summary>
        internal static string PrintSolbedex {
            get { return ResourceManager.GetString("PrintSolbedex", resourceCulture); }
        }

        internal static string PrintPvzp {
            get { return ResourceManager.GetString("PrintPvzp", resourceCulture); }
        }

        /// <summary>
        /// Bitmaps bypass ResourceManager: GetBitmap opens the manifest stream
        /// ECommunication.Resources.Refresh.png and builds a new Bitmap on every read, so each
        /// access returns a separate object for the caller to dispose.
        /// </summary>
        internal static System.Drawing.Bitmap Refresh {
            get { return GetBitmap("Refresh"); }
        }

        /// <summary>
        /// If no embedded file matches, GetManifestResourceStream returns null and the Bitmap
        /// constructor throws, so the PNG's build action and name must match this key.
        /// </summary>
        internal static System.Drawing.Bitmap FilterReset {
            get { return GetBitmap("FilterReset"); }
        }

        internal static System.Drawing.Bitmap FilterSave {
            get { return GetBitmap("FilterSave"); }
        }

        /// <summary>
        /// Like every string here, the value is the culture-specific text at the time of the call,
        /// so a copy held by a caller won't follow later Culture changes.
        /// </summary>
        internal static string ALL_SUBMISSION_TYPE_FILTER {
            get { return ResourceManager.GetString("ALL_SUBMISSION_TYPE_FILTER", resourceCulture); }
        }

        internal static string ALL_YEARS_FILTER {
            get { return ResourceManager.GetString("ALL_YEARS_FILTER", resourceCulture); }
        }

        internal static string ALL_HCP_CODES_FILTER {
            get { return ResourceManager.GetString("ALL_HCP_CODES_FILTER", resourceCulture); }
        }

        internal static string ALL_HIC_CODES_FILTER {
            get { return ResourceManager.GetString("ALL_HIC_CODES_FILTER", resourceCulture); }
        }

        internal static string ALL_HCP_PEOPLE_FILTER {
            get { return ResourceManager.GetString("ALL_HCP_PEOPLE_FILTER", resourceCulture); }
        }

        /// <summary>
        /// Each state text has its own key, so adding a state needs a new resx entry and a new
        /// property here with the same name.
        /// </summary>
        internal static string CANCEL_BY_USER_STATE_INFO {
            get { return ResourceManager.GetString("CANCEL_BY_USER_STATE_INFO", resourceCulture); }
        }

        internal static string DELETED_STATE_INFO {
            get { return ResourceManager.GetString("DELETED_STATE_INFO", resourceCulture); }
        }

        internal static string SERVER_RETURNED_ERROR_STATE_INFO {
            get { return ResourceManager.GetString("SERVER_RETURNED_ERROR_STATE_INFO", resourceCulture); }
        }

        internal static string READY_TO_SEND_STATE_INFO {
            get { return ResourceManager.GetString("READY_TO_SEND_STATE_INFO", resourceCulture); }
        }

        internal static string SENDING_FAILED_STATE_INFO {
            get { return ResourceManager.GetString("SENDING_FAILED_STATE_INFO", resourceCulture); }
        }

        internal static string SENT_OK_STATE_INFO {
            get { return ResourceManager.GetString("SENT_OK_STATE_INFO", resourceCulture); }
        }

        internal static string PARTIALLY_SENT_OK_INFO {
            get { return ResourceManager.GetString("PARTIALLY_SENT_OK_INFO", resourceCulture); }
        }

        internal static string MANUALLY_MARKED_AS_SEND_INFO {
            get { return ResourceManager.GetString("MANUALLY_MARKED_AS_SEND_INFO", resourceCulture); }
        }

        internal static string INIT_RECORD_NO_FOUND {
            get { return ResourceManager.GetString("INIT_RECORD_NO_FOUND", resourceCulture); }
        }

        internal static string NO_PERMISSION_TO_VIEW_INIT_RECORD {
            get { return ResourceManager.GetString("NO_PERMISSION_TO_VIEW_INIT_RECORD", resourceCulture); }
        }

        /// <summary>
        /// Renaming a property without renaming its key literal leaves the lookup unchanged; the
        /// literal, not the property name, decides which entry is read.
        /// </summary>
        internal static string CERTIFICATE_SIGN_IS_EXPIRED {
            get { return ResourceManager.GetString("CERTIFICATE_SIGN_IS_EXPIRED", resourceCulture); }
        }

        internal static string CERTIFICATE_SIGN_WILL_EXPIRE_SOON {
            get { return ResourceManager.GetString("CERTIFICATE_SIGN_WILL_EXPIRE_SOON", resourceCulture); }
        }

        internal static string CERTIFICATE_AUTH_IS_EXPIRED {
            get { return ResourceManager.GetString("CERTIFICATE_AUTH_IS_EXPIRED", resourceCulture); }
        }

        internal static string CERTIFICATE_AUTH_WILL_EXPIRE_SOON {
            get { return ResourceManager.GetString("CERTIFICATE_AUTH_WILL_EXPIRE_SOON", resourceCulture); }
        }

        /// <summary>
        /// Properties here and in Resources.Designer.cs belong to one partial class, so a property
        /// name may appear in only one of the two files, or the class won't compile.
        /// </summary>
        internal static string HIC_SETTINGS {
            get { return ResourceManager.GetString("HIC_SETTINGS", resourceCulture); }
        }

        internal static string ALL_MESSAGES {
            get { return ResourceManager.GetString("ALL_MESSAGES", resourceCulture); }
        }

        internal static string READ_MESSAGES {
            get { return ResourceManager.GetString("READ_MESSAGES", resourceCulture); }
        }

        internal static string UNREAD_MESSAGES {
            get { return ResourceManager.GetString("UNREAD_MESSAGES", resourceCulture); }
        }

        internal static string MESSAGES_WITH_ATTACHMENT {
            get { return ResourceManager.GetString("MESSAGES_WITH_ATTACHMENT", resourceCulture); }
        }

        /// <summary>
        /// GetString can throw MissingManifestResourceException when no neutral resources are
        /// embedded under ECommunication.Properties.Resources at all.
        /// </summary>
        internal static string MESSAGES_WITHOUT_ATTACHMENT {
            get { return ResourceManager.GetString("MESSAGES_WITHOUT_ATTACHMENT", resourceCulture); }
        }
    }
}
