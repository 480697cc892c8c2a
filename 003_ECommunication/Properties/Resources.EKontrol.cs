/*
 * Supplies localized texts from the EKontrolResources set as static string properties of the
 * Resources class, and draws a header logo in code. Every text property goes through
 * EKontrolResourceManager. On first use, that getter creates one ResourceManager for the
 * EKontrolResources base name in this assembly and keeps it in a static field. Each property then
 * asks it for the entry whose key matches the property's name, in the class's resourceCulture. The
 * logo property reads no resources at all; it renders a new bitmap on each access.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;

namespace ECommunication.Properties {

    /// <summary>
    /// Texty a obrázky oken eKontroly (texty v EKontrolResources.resx).
    /// </summary>
    internal partial class Resources {

        /// <summary>
        /// Cached manager for the EKontrolResources set. It is null until EKontrolResourceManager
        /// is first read, then assigned once in that getter and returned by every later read, so
        /// all text properties in this part share one instance and its loaded resource sets.
        /// </summary>
        private static ResourceManager ekontrolResourceMan;

        /// <summary>
        /// Builds the manager on first access; later calls only return the cached field. Every
        /// string property below calls this getter for each lookup instead of holding the manager
        /// itself.
        /// </summary>
        internal static ResourceManager EKontrolResourceManager {
            get {
                if (ekontrolResourceMan == null) {
                    // The base name must match the embedded EKontrolResources resource under the
                    // ECommunication.Properties namespace in the assembly that contains Resources.
                    // The constructor only records that name, so a wrong base name is not reported
                    // here but as MissingManifestResourceException from the first GetString call.
                    ekontrolResourceMan = new ResourceManager("ECommunication.Properties.EKontrolResources", typeof(Resources).Assembly);
                }
                return ekontrolResourceMan;
            }
        }

        /// <summary>
        /// Every string property repeats this pattern: the lookup key is the property's own name,
        /// spelled exactly. A key missing from the resx makes GetString return null rather than
        /// throw, so a typo in either place surfaces as a null text, not as an error.
        /// </summary>
        internal static string AUTHENTICATION_CERTIFICATE_MISSING_WARNING {
            // Passing resourceCulture selects the language. When it is null, ResourceManager uses
            // the calling thread's current UI culture, and an entry missing for that culture falls
            // back through its parent cultures to the neutral resources.
            get { return EKontrolResourceManager.GetString("AUTHENTICATION_CERTIFICATE_MISSING_WARNING", resourceCulture); }
        }

        internal static string CALENDARY_DAYS {
            get { return EKontrolResourceManager.GetString("CALENDARY_DAYS", resourceCulture); }
        }

        internal static string CALENDARY_YEARS {
            get { return EKontrolResourceManager.GetString("CALENDARY_YEARS", resourceCulture); }
        }

        internal static string CONNECTION_TEST_SUCCESSFUL {
            get { return EKontrolResourceManager.GetString("CONNECTION_TEST_SUCCESSFUL", resourceCulture); }
        }

        internal static string CONTRACT_VERIFICATION_WAS_OK {
            get { return EKontrolResourceManager.GetString("CONTRACT_VERIFICATION_WAS_OK", resourceCulture); }
        }

        internal static string DATA_ENTRY_ERROR {
            get { return EKontrolResourceManager.GetString("DATA_ENTRY_ERROR", resourceCulture); }
        }

        internal static string DATA_NOT_FOUND {
            get { return EKontrolResourceManager.GetString("DATA_NOT_FOUND", resourceCulture); }
        }

        /// <summary>
        /// The key keeps the trailing underscore, and lookup is case-sensitive by default, so
        /// DATE_END_ and DATE_END would be two different entries. Renaming the property without
        /// renaming the resx entry breaks the match.
        /// </summary>
        internal static string DATE_END_ {
            get { return EKontrolResourceManager.GetString("DATE_END_", resourceCulture); }
        }

        internal static string DATE_REG_ {
            get { return EKontrolResourceManager.GetString("DATE_REG_", resourceCulture); }
        }

        internal static string DATE_START_ {
            get { return EKontrolResourceManager.GetString("DATE_START_", resourceCulture); }
        }

        internal static string DIFFERENCE_IN_CONTRACT_SPECIALIZATION {
            get { return EKontrolResourceManager.GetString("DIFFERENCE_IN_CONTRACT_SPECIALIZATION", resourceCulture); }
        }

        internal static string DIFFERENCE_IN_CONTRACT_TIMESPAN {
            get { return EKontrolResourceManager.GetString("DIFFERENCE_IN_CONTRACT_TIMESPAN", resourceCulture); }
        }

        internal static string DIFFERENCE_IN_HIC_INSURANCE_STATE {
            get { return EKontrolResourceManager.GetString("DIFFERENCE_IN_HIC_INSURANCE_STATE", resourceCulture); }
        }

        internal static string DIFFERENCE_IN_HIC_REGISTRATION {
            get { return EKontrolResourceManager.GetString("DIFFERENCE_IN_HIC_REGISTRATION", resourceCulture); }
        }

        internal static string DIFFERENCE_IN_REGISTRATION_STATE {
            get { return EKontrolResourceManager.GetString("DIFFERENCE_IN_REGISTRATION_STATE", resourceCulture); }
        }

        internal static string DIFFERENCE_IN_REGISTRATION_STATE_IS_IRRELEVANT {
            get { return EKontrolResourceManager.GetString("DIFFERENCE_IN_REGISTRATION_STATE_IS_IRRELEVANT", resourceCulture); }
        }

        internal static string EKR_LITE_KAP {
            get { return EKontrolResourceManager.GetString("EKR_LITE_KAP", resourceCulture); }
        }

        internal static string EKR_LITE_STAV_SML {
            get { return EKontrolResourceManager.GetString("EKR_LITE_STAV_SML", resourceCulture); }
        }

        internal static string ERROR_COMMUNICATING_WITH_PORTAL_B2B_ {
            get { return EKontrolResourceManager.GetString("ERROR_COMMUNICATING_WITH_PORTAL_B2B_", resourceCulture); }
        }

        internal static string FACILITY_ {
            get { return EKontrolResourceManager.GetString("FACILITY_", resourceCulture); }
        }

        internal static string GATEWAY_SERVER_IS_REQUIRED {
            get { return EKontrolResourceManager.GetString("GATEWAY_SERVER_IS_REQUIRED", resourceCulture); }
        }

        /// <summary>
        /// The getter returns the stored text unchanged and fills in no values; any substitution
        /// into this text happens wherever the caller uses it.
        /// </summary>
        internal static string HAS_CONTRACT_WITH_VZP_FROM_0_TO_1_SPEC_2 {
            get { return EKontrolResourceManager.GetString("HAS_CONTRACT_WITH_VZP_FROM_0_TO_1_SPEC_2", resourceCulture); }
        }

        internal static string HAS_REGISTRATION_FROM_0_BY_WORKPLACE_1_SPEC_2_HIC_3_4 {
            get { return EKontrolResourceManager.GetString("HAS_REGISTRATION_FROM_0_BY_WORKPLACE_1_SPEC_2_HIC_3_4", resourceCulture); }
        }

        internal static string HCP_REGISTRATION_VERIFICATION_WAS_OK {
            get { return EKontrolResourceManager.GetString("HCP_REGISTRATION_VERIFICATION_WAS_OK", resourceCulture); }
        }

        internal static string HIC_ {
            get { return EKontrolResourceManager.GetString("HIC_", resourceCulture); }
        }

        internal static string HOURS {
            get { return EKontrolResourceManager.GetString("HOURS", resourceCulture); }
        }

        internal static string INSURANCE_STATE_ {
            get { return EKontrolResourceManager.GetString("INSURANCE_STATE_", resourceCulture); }
        }

        internal static string INSURANCE_VERIFICATION_WAS_OK {
            get { return EKontrolResourceManager.GetString("INSURANCE_VERIFICATION_WAS_OK", resourceCulture); }
        }

        internal static string MAKE_ORDER {
            get { return EKontrolResourceManager.GetString("MAKE_ORDER", resourceCulture); }
        }

        internal static string MINOR_DIFFERENCE_IN_REGISTRATION_STATE {
            get { return EKontrolResourceManager.GetString("MINOR_DIFFERENCE_IN_REGISTRATION_STATE", resourceCulture); }
        }

        internal static string MINUTES {
            get { return EKontrolResourceManager.GetString("MINUTES", resourceCulture); }
        }

        internal static string MORE_RECORDS_FOUND {
            get { return EKontrolResourceManager.GetString("MORE_RECORDS_FOUND", resourceCulture); }
        }

        internal static string NO_PROTOCOL_CHOSEN {
            get { return EKontrolResourceManager.GetString("NO_PROTOCOL_CHOSEN", resourceCulture); }
        }

        internal static string NO_RESPONSE_FROM_SERVER_RECEIVED {
            get { return EKontrolResourceManager.GetString("NO_RESPONSE_FROM_SERVER_RECEIVED", resourceCulture); }
        }

        internal static string PATIENT_HIC_0 {
            get { return EKontrolResourceManager.GetString("PATIENT_HIC_0", resourceCulture); }
        }

        internal static string PATIENT_INSURANCE_STATE_MATCH {
            get { return EKontrolResourceManager.GetString("PATIENT_INSURANCE_STATE_MATCH", resourceCulture); }
        }

        internal static string PATIENT_IS_REGISTERED_WITH_ANOTHER_HCP {
            get { return EKontrolResourceManager.GetString("PATIENT_IS_REGISTERED_WITH_ANOTHER_HCP", resourceCulture); }
        }

        internal static string PATIENT_IS_REGISTERED_WITH_ANOTHER_WORKPLACE {
            get { return EKontrolResourceManager.GetString("PATIENT_IS_REGISTERED_WITH_ANOTHER_WORKPLACE", resourceCulture); }
        }

        internal static string PATIENT_REGISTRATION_STATE_MATCH {
            get { return EKontrolResourceManager.GetString("PATIENT_REGISTRATION_STATE_MATCH", resourceCulture); }
        }

        internal static string POLICYHOLDER_NUMBER_IS_REQUIRED {
            get { return EKontrolResourceManager.GetString("POLICYHOLDER_NUMBER_IS_REQUIRED", resourceCulture); }
        }

        internal static string REALLY_WANT_TO_QUIT_WITHOUT_SAVING_QUESTION {
            get { return EKontrolResourceManager.GetString("REALLY_WANT_TO_QUIT_WITHOUT_SAVING_QUESTION", resourceCulture); }
        }

        internal static string RECORD_NOT_FOUND {
            get { return EKontrolResourceManager.GetString("RECORD_NOT_FOUND", resourceCulture); }
        }

        internal static string RECORD_NOT_FOUND_IN_CENTRAL_REGISTER {
            get { return EKontrolResourceManager.GetString("RECORD_NOT_FOUND_IN_CENTRAL_REGISTER", resourceCulture); }
        }

        internal static string REGISTRATION_VERIFICATION_WAS_OK {
            get { return EKontrolResourceManager.GetString("REGISTRATION_VERIFICATION_WAS_OK", resourceCulture); }
        }

        internal static string ROLE_HAS_NO_PERMISSION_TO_SEND_DATA {
            get { return EKontrolResourceManager.GetString("ROLE_HAS_NO_PERMISSION_TO_SEND_DATA", resourceCulture); }
        }

        internal static string SERVER_B2B_RESPONSE_CONTAINS_NO_DATA {
            get { return EKontrolResourceManager.GetString("SERVER_B2B_RESPONSE_CONTAINS_NO_DATA", resourceCulture); }
        }

        internal static string SERVER_B2B_RESPONSE_CONTAINS_NO_DATA_FOR_ODB_0 {
            get { return EKontrolResourceManager.GetString("SERVER_B2B_RESPONSE_CONTAINS_NO_DATA_FOR_ODB_0", resourceCulture); }
        }

        internal static string SERVER_B2B_RETURNED_ERROR_CODE_0 {
            get { return EKontrolResourceManager.GetString("SERVER_B2B_RETURNED_ERROR_CODE_0", resourceCulture); }
        }

        internal static string SERVER_NAME_CANNOT_BEGIN_OR_END_WITH_PERIOD {
            get { return EKontrolResourceManager.GetString("SERVER_NAME_CANNOT_BEGIN_OR_END_WITH_PERIOD", resourceCulture); }
        }

        internal static string SERVER_NAME_CONTAINS_INVALID_CHARACTERS {
            get { return EKontrolResourceManager.GetString("SERVER_NAME_CONTAINS_INVALID_CHARACTERS", resourceCulture); }
        }

        internal static string SETTING_IS_READONLY_NO_ADMIN {
            get { return EKontrolResourceManager.GetString("SETTING_IS_READONLY_NO_ADMIN", resourceCulture); }
        }

        internal static string TECHNICAL_ERROR {
            get { return EKontrolResourceManager.GetString("TECHNICAL_ERROR", resourceCulture); }
        }

        internal static string UNKNOWN_RECORD_TYPE {
            get { return EKontrolResourceManager.GetString("UNKNOWN_RECORD_TYPE", resourceCulture); }
        }

        internal static string WORKPLACE_ {
            get { return EKontrolResourceManager.GetString("WORKPLACE_", resourceCulture); }
        }

        internal static string WORKPLACE_SPECIALIZATION_MATCH {
            get { return EKontrolResourceManager.GetString("WORKPLACE_SPECIALIZATION_MATCH", resourceCulture); }
        }

        internal static string YOU_USE_TRIAL_VERSION {
            get { return EKontrolResourceManager.GetString("YOU_USE_TRIAL_VERSION", resourceCulture); }
        }

        /// <summary>
        /// Like the other properties, this one does a fresh lookup on every read. If
        /// resourceCulture changes between two reads, the second read returns the text for the new
        /// culture without rebuilding the manager.
        /// </summary>
        internal static string YOU_USE_TRIAL_VERSION_VALID_TO_0 {
            get { return EKontrolResourceManager.GetString("YOU_USE_TRIAL_VERSION_VALID_TO_0", resourceCulture); }
        }

        /// <summary>Logo eKontroly v hlavičce.</summary>
        internal static Bitmap eKontrol {
            // Renders the logo in code instead of loading an image from the resources, and
            // allocates a new bitmap on every read. The caller owns each returned Bitmap and must
            // dispose it; code that needs the logo repeatedly should keep one instance rather than
            // read the property again.
            get {
                // 200 × 50 pixels in the default 32-bit ARGB format, whose pixels start fully
                // transparent, so only the drawn text covers whatever lies behind the image.
                Bitmap bmp = new Bitmap(200, 50);
                // The Graphics and Font are disposed before the bitmap is returned, so drawing is
                // finished by then. Brushes.White is a shared system brush and is not disposed
                // here.
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold)) {
                    // Anti-aliased text blends its edges into the transparent background through
                    // partial alpha instead of leaving jagged pixels.
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // Draws at x = 4, y = 8 in white, 20-point bold generic sans-serif. White on
                    // transparent is readable only over a dark backdrop, and anything past the 200
                    // × 50 edges is clipped.
                    g.DrawString("eKontrola", font, Brushes.White, 4, 8);
                }
                return bmp;
            }
        }
    }
}
