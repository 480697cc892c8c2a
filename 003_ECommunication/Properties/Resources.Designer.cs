//------------------------------------------------------------------------------
// Texty a ikony modulu: texty z Properties/Resources.resx, ikony z vlozenych souboru Resources/*.ico.
// Vytvoreno z Resources.resx; pri zmene textu se soubor pregeneruje.
//------------------------------------------------------------------------------

namespace ECommunication.Properties {
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal partial class Resources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("ECommunication.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static Bitmap GetBitmap(string name) {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("ECommunication.Resources." + name + ".png")) {
                return new Bitmap(stream);
            }
        }

        private static Icon GetIcon(string name) {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("ECommunication.Resources." + name + ".ico")) {
                return new Icon(stream);
            }
        }


        internal static string ACCOUNT_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("ACCOUNT_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string ACCOUNT_ON_INVOICE_0 {
            get { return ResourceManager.GetString("ACCOUNT_ON_INVOICE_0", resourceCulture); }
        }

        internal static string ACCOUNT_PREFIX_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("ACCOUNT_PREFIX_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string ALTERNATIVE_PORTAL_VZP {
            get { return ResourceManager.GetString("ALTERNATIVE_PORTAL_VZP", resourceCulture); }
        }

        internal static string ARG_TARGET_INVOCATION_EXCEPTION {
            get { return ResourceManager.GetString("ARG_TARGET_INVOCATION_EXCEPTION", resourceCulture); }
        }

        internal static string ATTACHMENTS {
            get { return ResourceManager.GetString("ATTACHMENTS", resourceCulture); }
        }

        internal static string ATTACHMENT_0_EXPORTING {
            get { return ResourceManager.GetString("ATTACHMENT_0_EXPORTING", resourceCulture); }
        }

        internal static string ATTACHMENT_0_IS_EMPTY {
            get { return ResourceManager.GetString("ATTACHMENT_0_IS_EMPTY", resourceCulture); }
        }

        internal static string ATTACHMENT_ALREADY_SENT {
            get { return ResourceManager.GetString("ATTACHMENT_ALREADY_SENT", resourceCulture); }
        }

        internal static string AT_LEAST_ONE_CERTIFICATE_IS_EXPIRED_WARNING {
            get { return ResourceManager.GetString("AT_LEAST_ONE_CERTIFICATE_IS_EXPIRED_WARNING", resourceCulture); }
        }

        internal static string AT_LEAST_ONE_CERTIFICATE_WILL_EXPIRE_SOON_WARNING {
            get { return ResourceManager.GetString("AT_LEAST_ONE_CERTIFICATE_WILL_EXPIRE_SOON_WARNING", resourceCulture); }
        }

        internal static string ATTACHMENT_SENDING_RESULT_0_1 {
            get { return ResourceManager.GetString("ATTACHMENT_SENDING_RESULT_0_1", resourceCulture); }
        }

        internal static string AT_LEAST_ONE_NEW_CERT_REQUIRED {
            get { return ResourceManager.GetString("AT_LEAST_ONE_NEW_CERT_REQUIRED", resourceCulture); }
        }

        internal static string B2B_COMMUNICATION_ERROR {
            get { return ResourceManager.GetString("B2B_COMMUNICATION_ERROR", resourceCulture); }
        }

        internal static string B2B_RESPONSE_UNKNOWN_ERROR {
            get { return ResourceManager.GetString("B2B_RESPONSE_UNKNOWN_ERROR", resourceCulture); }
        }

        internal static string B2B_RESULT_PARSING_ERROR {
            get { return ResourceManager.GetString("B2B_RESULT_PARSING_ERROR", resourceCulture); }
        }

        internal static string B2B_SOAP_FAULT {
            get { return ResourceManager.GetString("B2B_SOAP_FAULT", resourceCulture); }
        }

        internal static string BANK_CODE_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("BANK_CODE_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string BATCH_NUMBER_NOT_FOUND_MESSAGE {
            get { return ResourceManager.GetString("BATCH_NUMBER_NOT_FOUND_MESSAGE", resourceCulture); }
        }

        internal static string BATCH_NUMBER_VALUE_ERROR_MESSAGE {
            get { return ResourceManager.GetString("BATCH_NUMBER_VALUE_ERROR_MESSAGE", resourceCulture); }
        }

        internal static string BATCH_NUMBER_VALUE_IS_ZERO_ERROR_MESSAGE {
            get { return ResourceManager.GetString("BATCH_NUMBER_VALUE_IS_ZERO_ERROR_MESSAGE", resourceCulture); }
        }

        internal static string BUTTON_OK {
            get { return ResourceManager.GetString("BUTTON_OK", resourceCulture); }
        }

        internal static string CANCELLED_ON_USER_REQUEST {
            get { return ResourceManager.GetString("CANCELLED_ON_USER_REQUEST", resourceCulture); }
        }

        internal static string CANCELLING_OPERATION {
            get { return ResourceManager.GetString("CANCELLING_OPERATION", resourceCulture); }
        }

        internal static string CERTIFICATES_EXPIRED_DATE_0 {
            get { return ResourceManager.GetString("CERTIFICATES_EXPIRED_DATE_0", resourceCulture); }
        }

        internal static string CERTIFICATE_INFO_FORMAT {
            get { return ResourceManager.GetString("CERTIFICATE_INFO_FORMAT", resourceCulture); }
        }

        internal static string CERTIFICATE_IS_EXPIRED {
            get { return ResourceManager.GetString("CERTIFICATE_IS_EXPIRED", resourceCulture); }
        }

        internal static string CERTIFICATE_IS_EXPIRED_ERROR {
            get { return ResourceManager.GetString("CERTIFICATE_IS_EXPIRED_ERROR", resourceCulture); }
        }

        internal static string CERTIFICATE_IS_EXPIRED_WARNING {
            get { return ResourceManager.GetString("CERTIFICATE_IS_EXPIRED_WARNING", resourceCulture); }
        }

        internal static string CERTIFICATE_IS_FOR_TEST_PURPOSES_ONLY {
            get { return ResourceManager.GetString("CERTIFICATE_IS_FOR_TEST_PURPOSES_ONLY", resourceCulture); }
        }

        internal static string CERTIFICATE_IS_QUALIFIED {
            get { return ResourceManager.GetString("CERTIFICATE_IS_QUALIFIED", resourceCulture); }
        }

        internal static string CERTIFICATE_NOT_FOUND {
            get { return ResourceManager.GetString("CERTIFICATE_NOT_FOUND", resourceCulture); }
        }

        internal static string CERTIFICATE_WILL_EXPIRE_SOON {
            get { return ResourceManager.GetString("CERTIFICATE_WILL_EXPIRE_SOON", resourceCulture); }
        }

        internal static string CERTIFICATE_WILL_EXPIRE_SOON_DATE_0 {
            get { return ResourceManager.GetString("CERTIFICATE_WILL_EXPIRE_SOON_DATE_0", resourceCulture); }
        }

        internal static string CERTIFICATE_WILL_EXPIRE_SOON_WARNING {
            get { return ResourceManager.GetString("CERTIFICATE_WILL_EXPIRE_SOON_WARNING", resourceCulture); }
        }

        internal static string CHAR_O {
            get { return ResourceManager.GetString("CHAR_O", resourceCulture); }
        }

        internal static string CHAR_P {
            get { return ResourceManager.GetString("CHAR_P", resourceCulture); }
        }

        internal static string CHAR_Y {
            get { return ResourceManager.GetString("CHAR_Y", resourceCulture); }
        }

        internal static string CHAR_Z {
            get { return ResourceManager.GetString("CHAR_Z", resourceCulture); }
        }

        internal static string CITY_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("CITY_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string CITY_ON_INVOICE_0 {
            get { return ResourceManager.GetString("CITY_ON_INVOICE_0", resourceCulture); }
        }

        internal static string CLICK_CANCEL_TO_RETURN_AND_FIX_ERROR {
            get { return ResourceManager.GetString("CLICK_CANCEL_TO_RETURN_AND_FIX_ERROR", resourceCulture); }
        }

        internal static string CLICK_TO_REQUEST_NEW_SMS_CODE {
            get { return ResourceManager.GetString("CLICK_TO_REQUEST_NEW_SMS_CODE", resourceCulture); }
        }

        internal static string CNG_OS_WARNING {
            get { return ResourceManager.GetString("CNG_OS_WARNING", resourceCulture); }
        }

        internal static string CNG_PROVIDER_WARNING {
            get { return ResourceManager.GetString("CNG_PROVIDER_WARNING", resourceCulture); }
        }

        internal static string COMMUNICATING_WITH_PORTAL_0_ {
            get { return ResourceManager.GetString("COMMUNICATING_WITH_PORTAL_0_", resourceCulture); }
        }

        internal static string COMMUNICATING_WITH_SERVER {
            get { return ResourceManager.GetString("COMMUNICATING_WITH_SERVER", resourceCulture); }
        }

        internal static string COMMUNICATION_FINISHED {
            get { return ResourceManager.GetString("COMMUNICATION_FINISHED", resourceCulture); }
        }

        internal static string COMMUNICATION_FINISHED_SUCCESSFULY {
            get { return ResourceManager.GetString("COMMUNICATION_FINISHED_SUCCESSFULY", resourceCulture); }
        }

        internal static string COMMUNICATION_FINISHED_WITH_ERRORS {
            get { return ResourceManager.GetString("COMMUNICATION_FINISHED_WITH_ERRORS", resourceCulture); }
        }

        internal static string CONTINUE_QUESTION {
            get { return ResourceManager.GetString("CONTINUE_QUESTION", resourceCulture); }
        }

        internal static string DATA_BEING_SIGNED_ {
            get { return ResourceManager.GetString("DATA_BEING_SIGNED_", resourceCulture); }
        }

        internal static string DATA_TO_SEND {
            get { return ResourceManager.GetString("DATA_TO_SEND", resourceCulture); }
        }

        internal static string DATA_TO_SIGN {
            get { return ResourceManager.GetString("DATA_TO_SIGN", resourceCulture); }
        }

        internal static string DAVKA {
            get { return ResourceManager.GetString("DAVKA", resourceCulture); }
        }

        internal static string DETAIL_ {
            get { return ResourceManager.GetString("DETAIL_", resourceCulture); }
        }

        internal static string DISKETTE_EXCEPTION {
            get { return ResourceManager.GetString("DISKETTE_EXCEPTION", resourceCulture); }
        }

        internal static string DOCUMENT_IS_HTML {
            get { return ResourceManager.GetString("DOCUMENT_IS_HTML", resourceCulture); }
        }

        internal static string DO_NOT_SHOW_AGAIN {
            get { return ResourceManager.GetString("DO_NOT_SHOW_AGAIN", resourceCulture); }
        }

        internal static string DUPLICATE_REQUEST_IDENTIFIED {
            get { return ResourceManager.GetString("DUPLICATE_REQUEST_IDENTIFIED", resourceCulture); }
        }

        internal static string DOCUMENT_IS_EMPTY {
            get { return ResourceManager.GetString("DOCUMENT_IS_EMPTY", resourceCulture); }
        }

        internal static string DOWNLOADING_RESPONSE_SIGNATURE_CERTIFICATE {
            get { return ResourceManager.GetString("DOWNLOADING_RESPONSE_SIGNATURE_CERTIFICATE", resourceCulture); }
        }

        internal static string Davka05Description {
            get { return ResourceManager.GetString("Davka05Description", resourceCulture); }
        }

        internal static string Davka10Description {
            get { return ResourceManager.GetString("Davka10Description", resourceCulture); }
        }

        internal static string Davka12Description {
            get { return ResourceManager.GetString("Davka12Description", resourceCulture); }
        }

        internal static string Davka13Description {
            get { return ResourceManager.GetString("Davka13Description", resourceCulture); }
        }

        internal static string Davka14Description {
            get { return ResourceManager.GetString("Davka14Description", resourceCulture); }
        }

        internal static string Davka16Description {
            get { return ResourceManager.GetString("Davka16Description", resourceCulture); }
        }

        internal static string Davka21Description {
            get { return ResourceManager.GetString("Davka21Description", resourceCulture); }
        }

        internal static string Davka23Description {
            get { return ResourceManager.GetString("Davka23Description", resourceCulture); }
        }

        internal static string Davka34Description {
            get { return ResourceManager.GetString("Davka34Description", resourceCulture); }
        }

        internal static string Davka36Description {
            get { return ResourceManager.GetString("Davka36Description", resourceCulture); }
        }

        internal static string Davka37Description {
            get { return ResourceManager.GetString("Davka37Description", resourceCulture); }
        }

        internal static string Davka80Description {
            get { return ResourceManager.GetString("Davka80Description", resourceCulture); }
        }

        internal static string Davka81Description {
            get { return ResourceManager.GetString("Davka81Description", resourceCulture); }
        }

        internal static string Davka90Description {
            get { return ResourceManager.GetString("Davka90Description", resourceCulture); }
        }

        internal static string Davka98Description {
            get { return ResourceManager.GetString("Davka98Description", resourceCulture); }
        }

        internal static string Davka99Description {
            get { return ResourceManager.GetString("Davka99Description", resourceCulture); }
        }

        internal static string ELECTRONIC_INVOICE {
            get { return ResourceManager.GetString("ELECTRONIC_INVOICE", resourceCulture); }
        }

        internal static string EMAIL_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("EMAIL_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string EMAIL_ON_INVOICE_0 {
            get { return ResourceManager.GetString("EMAIL_ON_INVOICE_0", resourceCulture); }
        }

        internal static string ERROR_LOADING_SETTINGS_WANT_CONTINUE_QUESTION {
            get { return ResourceManager.GetString("ERROR_LOADING_SETTINGS_WANT_CONTINUE_QUESTION", resourceCulture); }
        }

        internal static string ERROR_PARSING_SERVER_RESPONSE_0 {
            get { return ResourceManager.GetString("ERROR_PARSING_SERVER_RESPONSE_0", resourceCulture); }
        }

        internal static string EXCEPTION_PARSING_PAYLOAD_0 {
            get { return ResourceManager.GetString("EXCEPTION_PARSING_PAYLOAD_0", resourceCulture); }
        }

        internal static string EXCEPTION_PARSING_RESPONSE {
            get { return ResourceManager.GetString("EXCEPTION_PARSING_RESPONSE", resourceCulture); }
        }

        internal static string EXPORT_BATCH_EXCEPTION {
            get { return ResourceManager.GetString("EXPORT_BATCH_EXCEPTION", resourceCulture); }
        }

        internal static string EXPORT_COVER_LETTER_CONTETN_FAILED {
            get { return ResourceManager.GetString("EXPORT_COVER_LETTER_CONTETN_FAILED", resourceCulture); }
        }

        internal static string E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET {
            get { return ResourceManager.GetString("E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET", resourceCulture); }
        }

        internal static string FDAVKA_EXPORTING_0 {
            get { return ResourceManager.GetString("FDAVKA_EXPORTING_0", resourceCulture); }
        }

        internal static string FDAVKA_FK_DESCRIPTION {
            get { return ResourceManager.GetString("FDAVKA_FK_DESCRIPTION", resourceCulture); }
        }

        internal static string FDAVKA_FVD_DESCRIPTION {
            get { return ResourceManager.GetString("FDAVKA_FVD_DESCRIPTION", resourceCulture); }
        }

        internal static string FDAVKA_FZ_DESCRIPTION {
            get { return ResourceManager.GetString("FDAVKA_FZ_DESCRIPTION", resourceCulture); }
        }

        internal static string FDAVKA_PARSE_EXCEPTION {
            get { return ResourceManager.GetString("FDAVKA_PARSE_EXCEPTION", resourceCulture); }
        }

        internal static string FDAVKA_SENDING_CANCELLED_BY_USER {
            get { return ResourceManager.GetString("FDAVKA_SENDING_CANCELLED_BY_USER", resourceCulture); }
        }

        internal static string FDAVKA_SENDING_RESULT_0 {
            get { return ResourceManager.GetString("FDAVKA_SENDING_RESULT_0", resourceCulture); }
        }

        internal static string FILE_0_ALREADY_EXISTS {
            get { return ResourceManager.GetString("FILE_0_ALREADY_EXISTS", resourceCulture); }
        }

        internal static string FILE_OPENING_FAILED_NO_PROGRAM_ASSOCIATED_WITH_EXTENSION_0 {
            get { return ResourceManager.GetString("FILE_OPENING_FAILED_NO_PROGRAM_ASSOCIATED_WITH_EXTENSION_0", resourceCulture); }
        }

        internal static string FILTER_CONDITION_INVALID_YEAR {
            get { return ResourceManager.GetString("FILTER_CONDITION_INVALID_YEAR", resourceCulture); }
        }

        internal static string FOR_INVOICE_TYPE_0_IS_FIELD_1_REQUIRED {
            get { return ResourceManager.GetString("FOR_INVOICE_TYPE_0_IS_FIELD_1_REQUIRED", resourceCulture); }
        }

        internal static string FOR_MORE_INFO_CONTACT_HIC {
            get { return ResourceManager.GetString("FOR_MORE_INFO_CONTACT_HIC", resourceCulture); }
        }

        internal static string FOR_MORE_INFO_CONTACT_HIC_OR_AIS {
            get { return ResourceManager.GetString("FOR_MORE_INFO_CONTACT_HIC_OR_AIS", resourceCulture); }
        }

        internal static string FOR_SUBMISSION_TYPE_0_IS_FIELD_1_REQUIRED {
            get { return ResourceManager.GetString("FOR_SUBMISSION_TYPE_0_IS_FIELD_1_REQUIRED", resourceCulture); }
        }

        internal static string FOUND_ONE_RECORD_OR_GENERAL_RETURN_VALUE_OK {
            get { return ResourceManager.GetString("FOUND_ONE_RECORD_OR_GENERAL_RETURN_VALUE_OK", resourceCulture); }
        }

        internal static string HCP_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("HCP_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string HCP_ID_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("HCP_ID_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string HCP_ID_ON_INVOICE_0 {
            get { return ResourceManager.GetString("HCP_ID_ON_INVOICE_0", resourceCulture); }
        }

        internal static string HCP_ON_INVOICE_0 {
            get { return ResourceManager.GetString("HCP_ON_INVOICE_0", resourceCulture); }
        }

        internal static string HCP_ORG_ID_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("HCP_ORG_ID_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string HCP_ORG_ID_ON_INVOICE_0 {
            get { return ResourceManager.GetString("HCP_ORG_ID_ON_INVOICE_0", resourceCulture); }
        }

        internal static string HELPLINE_AMICUS {
            get { return ResourceManager.GetString("HELPLINE_AMICUS", resourceCulture); }
        }

        internal static string HELPLINE_DENTIST {
            get { return ResourceManager.GetString("HELPLINE_DENTIST", resourceCulture); }
        }

        internal static string HELPLINE_MEDICUS {
            get { return ResourceManager.GetString("HELPLINE_MEDICUS", resourceCulture); }
        }

        internal static string HELPLINE_PCDENT {
            get { return ResourceManager.GetString("HELPLINE_PCDENT", resourceCulture); }
        }

        internal static string HELPLINE_PCDOKTOR {
            get { return ResourceManager.GetString("HELPLINE_PCDOKTOR", resourceCulture); }
        }

        internal static string HIC_CODE_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("HIC_CODE_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string HIC_CODE_ON_INVOICE_0 {
            get { return ResourceManager.GetString("HIC_CODE_ON_INVOICE_0", resourceCulture); }
        }

        internal static string HIC_REQUESTS_0_HAVE_EXPIRED_CERTIFICATES {
            get { return ResourceManager.GetString("HIC_REQUESTS_0_HAVE_EXPIRED_CERTIFICATES", resourceCulture); }
        }

        internal static string HIC_REQUESTS_0_HAVE_NO_CERTIFICATES_SELECTED {
            get { return ResourceManager.GetString("HIC_REQUESTS_0_HAVE_NO_CERTIFICATES_SELECTED", resourceCulture); }
        }

        internal static string HIC_REQUESTS_WILL_BE_REMOVED_FROM_LIST {
            get { return ResourceManager.GetString("HIC_REQUESTS_WILL_BE_REMOVED_FROM_LIST", resourceCulture); }
        }

        internal static string HIC_REQUEST_HAS_EXPIRED_CERTIFICATE {
            get { return ResourceManager.GetString("HIC_REQUEST_HAS_EXPIRED_CERTIFICATE", resourceCulture); }
        }

        internal static string HIC_REQUEST_HAS_NO_CERTIFICATE_SELECTED {
            get { return ResourceManager.GetString("HIC_REQUEST_HAS_NO_CERTIFICATE_SELECTED", resourceCulture); }
        }

        internal static string HIC_REQUEST_WILL_BE_REMOVED_FROM_LIST {
            get { return ResourceManager.GetString("HIC_REQUEST_WILL_BE_REMOVED_FROM_LIST", resourceCulture); }
        }

        internal static string IF_YOU_CONTINUE_INVOICE_WILL_BE_ADJUSTED {
            get { return ResourceManager.GetString("IF_YOU_CONTINUE_INVOICE_WILL_BE_ADJUSTED", resourceCulture); }
        }

        internal static string INCOMPLETE_ACCOUNT_NUMBER_PREFIX_0_ACCOUNT_1_BANKCODE_2 {
            get { return ResourceManager.GetString("INCOMPLETE_ACCOUNT_NUMBER_PREFIX_0_ACCOUNT_1_BANKCODE_2", resourceCulture); }
        }

        internal static string INFORMATION {
            get { return ResourceManager.GetString("INFORMATION", resourceCulture); }
        }

        internal static string INFORMATION_ {
            get { return ResourceManager.GetString("INFORMATION_", resourceCulture); }
        }

        internal static string INVALID_FOLDER_NAME_EXCEPTION {
            get { return ResourceManager.GetString("INVALID_FOLDER_NAME_EXCEPTION", resourceCulture); }
        }

        internal static string INVALID_RECORD_TYPE_SEQUENCE_MESSAGE {
            get { return ResourceManager.GetString("INVALID_RECORD_TYPE_SEQUENCE_MESSAGE", resourceCulture); }
        }

        internal static string INVALID_SYSTEM_TIME_CHECK_IT {
            get { return ResourceManager.GetString("INVALID_SYSTEM_TIME_CHECK_IT", resourceCulture); }
        }

        internal static string INVALID_UNC_PATH {
            get { return ResourceManager.GetString("INVALID_UNC_PATH", resourceCulture); }
        }

        internal static string INVOICE_TOTAL_SUM_CANNOT_BE_NEGATIVE {
            get { return ResourceManager.GetString("INVOICE_TOTAL_SUM_CANNOT_BE_NEGATIVE", resourceCulture); }
        }

        internal static string ISSUER_CN_ {
            get { return ResourceManager.GetString("ISSUER_CN_", resourceCulture); }
        }

        internal static string IT_IS_NOT_POSSIBLE_RESOLVE_THIS_CONFLICTS {
            get { return ResourceManager.GetString("IT_IS_NOT_POSSIBLE_RESOLVE_THIS_CONFLICTS", resourceCulture); }
        }

        internal static string ITEM_0_IS_INITIALIZING_BY_1 {
            get { return ResourceManager.GetString("ITEM_0_IS_INITIALIZING_BY_1", resourceCulture); }
        }

        internal static string ITEM_ERROR_MESSAGE {
            get { return ResourceManager.GetString("ITEM_ERROR_MESSAGE", resourceCulture); }
        }

        internal static string IT_IS_NOT_POSSIBLE_VIEW_CERTIFICATE_INFO {
            get { return ResourceManager.GetString("IT_IS_NOT_POSSIBLE_VIEW_CERTIFICATE_INFO", resourceCulture); }
        }

        internal static string InvoiceType_HealthCareInvoice {
            get { return ResourceManager.GetString("InvoiceType_HealthCareInvoice", resourceCulture); }
        }

        internal static string InvoiceType_None {
            get { return ResourceManager.GetString("InvoiceType_None", resourceCulture); }
        }

        internal static string KAPITACE {
            get { return ResourceManager.GetString("KAPITACE", resourceCulture); }
        }

        internal static string KDAVKA_EU_WARNING_0 {
            get { return ResourceManager.GetString("KDAVKA_EU_WARNING_0", resourceCulture); }
        }

        internal static string KDAVKA_EXPORTING_0 {
            get { return ResourceManager.GetString("KDAVKA_EXPORTING_0", resourceCulture); }
        }

        internal static string KDAVKA_HAS_ALREADY_BEEN_SENT {
            get { return ResourceManager.GetString("KDAVKA_HAS_ALREADY_BEEN_SENT", resourceCulture); }
        }

        internal static string KDAVKA_MUST_START_WITH_D {
            get { return ResourceManager.GetString("KDAVKA_MUST_START_WITH_D", resourceCulture); }
        }

        internal static string KDAVKA_PARSE_EXCEPTION {
            get { return ResourceManager.GetString("KDAVKA_PARSE_EXCEPTION", resourceCulture); }
        }

        internal static string KDAVKA_ROW_0_MUST_START_WITH_1 {
            get { return ResourceManager.GetString("KDAVKA_ROW_0_MUST_START_WITH_1", resourceCulture); }
        }

        internal static string KDAVKA_SENDING_CANCELLED_BY_USER {
            get { return ResourceManager.GetString("KDAVKA_SENDING_CANCELLED_BY_USER", resourceCulture); }
        }

        internal static string KDAVKA_SENDING_RESULT_0 {
            get { return ResourceManager.GetString("KDAVKA_SENDING_RESULT_0", resourceCulture); }
        }

        internal static string KDAVKA_TYPE_0_NOT_SUPPORTED {
            get { return ResourceManager.GetString("KDAVKA_TYPE_0_NOT_SUPPORTED", resourceCulture); }
        }

        internal static string LAST_SMS_CODE_IS_STILL_VALID {
            get { return ResourceManager.GetString("LAST_SMS_CODE_IS_STILL_VALID", resourceCulture); }
        }

        internal static string LOCALIZED_AND_RAW_PROP_NAME {
            get { return ResourceManager.GetString("LOCALIZED_AND_RAW_PROP_NAME", resourceCulture); }
        }

        internal static string MESSAGES_WERE_DOWNLOADED_0 {
            get { return ResourceManager.GetString("MESSAGES_WERE_DOWNLOADED_0", resourceCulture); }
        }

        internal static string MESSAGE_ID_ {
            get { return ResourceManager.GetString("MESSAGE_ID_", resourceCulture); }
        }

        internal static string LOGIN_AND_PWD_REQUIRED_CHECK_SETTINGS {
            get { return ResourceManager.GetString("LOGIN_AND_PWD_REQUIRED_CHECK_SETTINGS", resourceCulture); }
        }

        internal static string LOGIN_REQUIRED_CHECK_SETTINGS {
            get { return ResourceManager.GetString("LOGIN_REQUIRED_CHECK_SETTINGS", resourceCulture); }
        }

        internal static string MAILBOX_ACTION_DELETE_MESSAGES {
            get { return ResourceManager.GetString("MAILBOX_ACTION_DELETE_MESSAGES", resourceCulture); }
        }

        internal static string MAILBOX_ACTION_DOWNLOAD_HEADERS {
            get { return ResourceManager.GetString("MAILBOX_ACTION_DOWNLOAD_HEADERS", resourceCulture); }
        }

        internal static string MAILBOX_ACTION_DOWNLOAD_MAILBOX_LIST {
            get { return ResourceManager.GetString("MAILBOX_ACTION_DOWNLOAD_MAILBOX_LIST", resourceCulture); }
        }

        internal static string MAILBOX_ACTION_DOWNLOAD_MESSAGES {
            get { return ResourceManager.GetString("MAILBOX_ACTION_DOWNLOAD_MESSAGES", resourceCulture); }
        }

        internal static string MAILBOX_ACTION_MARK_AS_READ {
            get { return ResourceManager.GetString("MAILBOX_ACTION_MARK_AS_READ", resourceCulture); }
        }

        internal static string MESSAGE_IS_INTENDED_FOR_ANOTHER_ENVIRONMENT {
            get { return ResourceManager.GetString("MESSAGE_IS_INTENDED_FOR_ANOTHER_ENVIRONMENT", resourceCulture); }
        }

        internal static string MESSAGE_TEXT_ {
            get { return ResourceManager.GetString("MESSAGE_TEXT_", resourceCulture); }
        }

        internal static string MISSING_ELEMENT_IN_RESPONSE_0 {
            get { return ResourceManager.GetString("MISSING_ELEMENT_IN_RESPONSE_0", resourceCulture); }
        }

        internal static string MISSING_PORTAL_URL_FOR_HIC_0 {
            get { return ResourceManager.GetString("MISSING_PORTAL_URL_FOR_HIC_0", resourceCulture); }
        }

        internal static string NEW_AUTH_CERTIFICATE_IS_EXPIRED_ERROR {
            get { return ResourceManager.GetString("NEW_AUTH_CERTIFICATE_IS_EXPIRED_ERROR", resourceCulture); }
        }

        internal static string NEW_SIGNING_CERTIFICATE_IS_EXPIRED_ERROR {
            get { return ResourceManager.GetString("NEW_SIGNING_CERTIFICATE_IS_EXPIRED_ERROR", resourceCulture); }
        }

        internal static string NOT_AFTER_ {
            get { return ResourceManager.GetString("NOT_AFTER_", resourceCulture); }
        }

        internal static string NO_CERTIFICATE_SELECTED {
            get { return ResourceManager.GetString("NO_CERTIFICATE_SELECTED", resourceCulture); }
        }

        internal static string NO_ORG_UNITS_AVAILABLE {
            get { return ResourceManager.GetString("NO_ORG_UNITS_AVAILABLE", resourceCulture); }
        }

        internal static string NAME_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("NAME_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string NAME_ON_INVOICE_0 {
            get { return ResourceManager.GetString("NAME_ON_INVOICE_0", resourceCulture); }
        }

        internal static string NON_DOWNLOADED_MESSAGES_LIMIT_EXCEEDED {
            get { return ResourceManager.GetString("NON_DOWNLOADED_MESSAGES_LIMIT_EXCEEDED", resourceCulture); }
        }

        internal static string NOT_SPECIFIED_FOLDER_EXCEPTION {
            get { return ResourceManager.GetString("NOT_SPECIFIED_FOLDER_EXCEPTION", resourceCulture); }
        }

        internal static string NO_BATCHES_MESSAGE {
            get { return ResourceManager.GetString("NO_BATCHES_MESSAGE", resourceCulture); }
        }

        internal static string NO_ERROR_MESSAGE {
            get { return ResourceManager.GetString("NO_ERROR_MESSAGE", resourceCulture); }
        }

        internal static string NO_FILES_HAVE_BEEN_EXPORTED {
            get { return ResourceManager.GetString("NO_FILES_HAVE_BEEN_EXPORTED", resourceCulture); }
        }

        internal static string NO_TASKS_IN_THE_LIST {
            get { return ResourceManager.GetString("NO_TASKS_IN_THE_LIST", resourceCulture); }
        }

        internal static string ORG_SIGNING_CERTIFICATE_IS_EXPIRED_ERROR {
            get { return ResourceManager.GetString("ORG_SIGNING_CERTIFICATE_IS_EXPIRED_ERROR", resourceCulture); }
        }

        internal static string ORG_SIGNING_CERTIFICATE_IS_REQUIRED {
            get { return ResourceManager.GetString("ORG_SIGNING_CERTIFICATE_IS_REQUIRED", resourceCulture); }
        }

        internal static string ORG_SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED {
            get { return ResourceManager.GetString("ORG_SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED", resourceCulture); }
        }

        internal static string ORG_UNITS_WITH_SIMILAR_HCP_ORG_NUM_FOUND {
            get { return ResourceManager.GetString("ORG_UNITS_WITH_SIMILAR_HCP_ORG_NUM_FOUND", resourceCulture); }
        }

        internal static string OTHER_HICS_EXIST_WITH_EQUAL_CERT_COUNT_0 {
            get { return ResourceManager.GetString("OTHER_HICS_EXIST_WITH_EQUAL_CERT_COUNT_0", resourceCulture); }
        }

        internal static string OTHER_HICS_EXIST_WITH_NO_CERT_COUNT_0 {
            get { return ResourceManager.GetString("OTHER_HICS_EXIST_WITH_NO_CERT_COUNT_0", resourceCulture); }
        }

        internal static string OVERVRITE_FILES_QUESTION {
            get { return ResourceManager.GetString("OVERVRITE_FILES_QUESTION", resourceCulture); }
        }

        internal static string OVERWRITE_FILE_QUESTION {
            get { return ResourceManager.GetString("OVERWRITE_FILE_QUESTION", resourceCulture); }
        }

        internal static string PARSE_ERROR {
            get { return ResourceManager.GetString("PARSE_ERROR", resourceCulture); }
        }

        internal static string PORTALZP_PROCLAMATION {
            get { return ResourceManager.GetString("PORTALZP_PROCLAMATION", resourceCulture); }
        }

        internal static string PORTAL_RETURNED_ERROR_CODE_0_ {
            get { return ResourceManager.GetString("PORTAL_RETURNED_ERROR_CODE_0_", resourceCulture); }
        }

        internal static string PROCLAMATION_ {
            get { return ResourceManager.GetString("PROCLAMATION_", resourceCulture); }
        }

        internal static string PRODUCT_NAME_FOR_AMICUS {
            get { return ResourceManager.GetString("PRODUCT_NAME_FOR_AMICUS", resourceCulture); }
        }

        internal static string PRODUCT_NAME_FOR_DENTIST {
            get { return ResourceManager.GetString("PRODUCT_NAME_FOR_DENTIST", resourceCulture); }
        }

        internal static string PRODUCT_NAME_FOR_MEDICUS {
            get { return ResourceManager.GetString("PRODUCT_NAME_FOR_MEDICUS", resourceCulture); }
        }

        internal static string PRODUCT_NAME_FOR_PCDENT {
            get { return ResourceManager.GetString("PRODUCT_NAME_FOR_PCDENT", resourceCulture); }
        }

        internal static string PRODUCT_NAME_FOR_PCDOKTOR {
            get { return ResourceManager.GetString("PRODUCT_NAME_FOR_PCDOKTOR", resourceCulture); }
        }

        internal static string PRUVODKA_EXPORTING_0 {
            get { return ResourceManager.GetString("PRUVODKA_EXPORTING_0", resourceCulture); }
        }

        internal static string PURPOSE_ {
            get { return ResourceManager.GetString("PURPOSE_", resourceCulture); }
        }

        internal static string PURPOSE_ORL {
            get { return ResourceManager.GetString("PURPOSE_ORL", resourceCulture); }
        }

        internal static string PURPOSE_VYU {
            get { return ResourceManager.GetString("PURPOSE_VYU", resourceCulture); }
        }

        internal static string QUALIFIED_CERTIFICATE_PURPOSE_INFO {
            get { return ResourceManager.GetString("QUALIFIED_CERTIFICATE_PURPOSE_INFO", resourceCulture); }
        }

        internal static string QUESTION {
            get { return ResourceManager.GetString("QUESTION", resourceCulture); }
        }

        internal static string RAW_DATA_TO_SEND_ {
            get { return ResourceManager.GetString("RAW_DATA_TO_SEND_", resourceCulture); }
        }

        internal static string REALLY_WANT_TO_CONTINUE_QUESTION {
            get { return ResourceManager.GetString("REALLY_WANT_TO_CONTINUE_QUESTION", resourceCulture); }
        }

        internal static string RECORD_DELETED_BY_AIS {
            get { return ResourceManager.GetString("RECORD_DELETED_BY_AIS", resourceCulture); }
        }

        internal static string REQUEST_SUCCESSFULY_RECEIVED_PROCESSING_WILL_CONTINUE_EXPECT_FURTHER_RESPONSE {
            get { return ResourceManager.GetString("REQUEST_SUCCESSFULY_RECEIVED_PROCESSING_WILL_CONTINUE_EXPECT_FURTHER_RESPONSE", resourceCulture); }
        }

        internal static string RESPONSE_IS_NOT_SIGNED {
            get { return ResourceManager.GetString("RESPONSE_IS_NOT_SIGNED", resourceCulture); }
        }

        internal static string RESPONSE_NOT_SIGNED {
            get { return ResourceManager.GetString("RESPONSE_NOT_SIGNED", resourceCulture); }
        }

        internal static string RESPONSE_PARSING_ERROR_0 {
            get { return ResourceManager.GetString("RESPONSE_PARSING_ERROR_0", resourceCulture); }
        }

        internal static string RESPONSE_SIGNATURE_IS_INVALID {
            get { return ResourceManager.GetString("RESPONSE_SIGNATURE_IS_INVALID", resourceCulture); }
        }

        internal static string RESPONSE_SIGNATURE_IS_VALID {
            get { return ResourceManager.GetString("RESPONSE_SIGNATURE_IS_VALID", resourceCulture); }
        }

        internal static string SAVED_TO_DISK_STATE_INFO {
            get { return ResourceManager.GetString("SAVED_TO_DISK_STATE_INFO", resourceCulture); }
        }

        internal static string SENDING_FAILED {
            get { return ResourceManager.GetString("SENDING_FAILED", resourceCulture); }
        }

        internal static string SERIAL_NUMBER_ {
            get { return ResourceManager.GetString("SERIAL_NUMBER_", resourceCulture); }
        }

        internal static string SERVER_REFUSED_SUBMISSION_0 {
            get { return ResourceManager.GetString("SERVER_REFUSED_SUBMISSION_0", resourceCulture); }
        }

        internal static string SERVER_RETURNED_EMPTY_RESPONSE {
            get { return ResourceManager.GetString("SERVER_RETURNED_EMPTY_RESPONSE", resourceCulture); }
        }

        internal static string SERVER_RETURNED_ERROR {
            get { return ResourceManager.GetString("SERVER_RETURNED_ERROR", resourceCulture); }
        }

        internal static string SERVER_RETURNED_HTML_PAGE {
            get { return ResourceManager.GetString("SERVER_RETURNED_HTML_PAGE", resourceCulture); }
        }

        internal static string SERVICE_RECEIVED_REQUEST_THAT_WILL_BE_PROCESSED_LATER {
            get { return ResourceManager.GetString("SERVICE_RECEIVED_REQUEST_THAT_WILL_BE_PROCESSED_LATER", resourceCulture); }
        }

        internal static string SETT_NOT_AVAIL_IN_WIZARD_STEP {
            get { return ResourceManager.GetString("SETT_NOT_AVAIL_IN_WIZARD_STEP", resourceCulture); }
        }

        internal static string SET_ITEM_BY_NULL_EXCEPTION_0 {
            get { return ResourceManager.GetString("SET_ITEM_BY_NULL_EXCEPTION_0", resourceCulture); }
        }

        internal static string SET_ITEM_BY_TOO_LONG_VALUE {
            get { return ResourceManager.GetString("SET_ITEM_BY_TOO_LONG_VALUE", resourceCulture); }
        }

        internal static string SIGNATURE_ERROR {
            get { return ResourceManager.GetString("SIGNATURE_ERROR", resourceCulture); }
        }

        internal static string SMS_CODE_WAS_SENT_TO_YOUR_MOBILE {
            get { return ResourceManager.GetString("SMS_CODE_WAS_SENT_TO_YOUR_MOBILE", resourceCulture); }
        }

        internal static string SOAP_FAULT_0_1 {
            get { return ResourceManager.GetString("SOAP_FAULT_0_1", resourceCulture); }
        }

        internal static string SOME_ROWS_IN_FILE_WERE_NOT_PARSED {
            get { return ResourceManager.GetString("SOME_ROWS_IN_FILE_WERE_NOT_PARSED", resourceCulture); }
        }

        internal static string SPECIFIC_SYMBOL_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("SPECIFIC_SYMBOL_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string SPECIFIC_SYMBOL_ON_INVOICE_0 {
            get { return ResourceManager.GetString("SPECIFIC_SYMBOL_ON_INVOICE_0", resourceCulture); }
        }

        internal static string STREET_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("STREET_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string STREET_ON_INVOICE_0 {
            get { return ResourceManager.GetString("STREET_ON_INVOICE_0", resourceCulture); }
        }

        internal static string SUBMISSION_CREATED {
            get { return ResourceManager.GetString("SUBMISSION_CREATED", resourceCulture); }
        }

        internal static string SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA {
            get { return ResourceManager.GetString("SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA", resourceCulture); }
        }

        internal static string SUBMISSION_REFUSED_WITH_ERROR_0 {
            get { return ResourceManager.GetString("SUBMISSION_REFUSED_WITH_ERROR_0", resourceCulture); }
        }

        internal static string SUBMISSION_SENDING_CANCELLED_BY_USER {
            get { return ResourceManager.GetString("SUBMISSION_SENDING_CANCELLED_BY_USER", resourceCulture); }
        }

        internal static string SUBMISSION_SENDING_STARTED {
            get { return ResourceManager.GetString("SUBMISSION_SENDING_STARTED", resourceCulture); }
        }

        internal static string SUBMISSION_TYPE_0_IS_NOT_SUPPORTED_BY_PORTAL_1 {
            get { return ResourceManager.GetString("SUBMISSION_TYPE_0_IS_NOT_SUPPORTED_BY_PORTAL_1", resourceCulture); }
        }

        internal static string SUBMISSION_WAS_DELAYED_BY_USER {
            get { return ResourceManager.GetString("SUBMISSION_WAS_DELAYED_BY_USER", resourceCulture); }
        }

        internal static string SUBMISSION_WAS_SENT_PARTIALLY_SUCCESSFULY {
            get { return ResourceManager.GetString("SUBMISSION_WAS_SENT_PARTIALLY_SUCCESSFULY", resourceCulture); }
        }

        internal static string SUBMISSION_WAS_SENT_SUCCESSFULY {
            get { return ResourceManager.GetString("SUBMISSION_WAS_SENT_SUCCESSFULY", resourceCulture); }
        }

        internal static string SubmissionState_CancelledByUser {
            get { return ResourceManager.GetString("SubmissionState_CancelledByUser", resourceCulture); }
        }

        internal static string SubmissionState_Deleted {
            get { return ResourceManager.GetString("SubmissionState_Deleted", resourceCulture); }
        }

        internal static string SubmissionState_ManuallyMarkedAsSent {
            get { return ResourceManager.GetString("SubmissionState_ManuallyMarkedAsSent", resourceCulture); }
        }

        internal static string SubmissionState_PartiallySentOK {
            get { return ResourceManager.GetString("SubmissionState_PartiallySentOK", resourceCulture); }
        }

        internal static string SubmissionState_ReadyToSend {
            get { return ResourceManager.GetString("SubmissionState_ReadyToSend", resourceCulture); }
        }

        internal static string SubmissionState_SavedToDisk {
            get { return ResourceManager.GetString("SubmissionState_SavedToDisk", resourceCulture); }
        }

        internal static string SubmissionState_SendingFailed {
            get { return ResourceManager.GetString("SubmissionState_SendingFailed", resourceCulture); }
        }

        internal static string SubmissionState_SentOK {
            get { return ResourceManager.GetString("SubmissionState_SentOK", resourceCulture); }
        }

        internal static string SubmissionState_ServerReturnedError {
            get { return ResourceManager.GetString("SubmissionState_ServerReturnedError", resourceCulture); }
        }

        internal static string SubmissionType_B2BCertificateRegistration {
            get { return ResourceManager.GetString("SubmissionType_B2BCertificateRegistration", resourceCulture); }
        }

        internal static string SubmissionType_HealthCareBilling {
            get { return ResourceManager.GetString("SubmissionType_HealthCareBilling", resourceCulture); }
        }

        internal static string SubmissionType_KDavkaFile {
            get { return ResourceManager.GetString("SubmissionType_KDavkaFile", resourceCulture); }
        }

        internal static string SubmissionType_PZPCertificateRegistration {
            get { return ResourceManager.GetString("SubmissionType_PZPCertificateRegistration", resourceCulture); }
        }

        internal static string SubmissionType_RegistrationCards {
            get { return ResourceManager.GetString("SubmissionType_RegistrationCards", resourceCulture); }
        }

        internal static string SOLBEDEX_INVOICE_CONFLICTS_DESCRIPTION {
            get { return ResourceManager.GetString("SOLBEDEX_INVOICE_CONFLICTS_DESCRIPTION", resourceCulture); }
        }

        internal static string TEST_CERTIFICATE_PURPOSE_INFO {
            get { return ResourceManager.GetString("TEST_CERTIFICATE_PURPOSE_INFO", resourceCulture); }
        }

        internal static string THERE_ARE_FILES_TO_OVERWRITE_IN_FOLDER_0 {
            get { return ResourceManager.GetString("THERE_ARE_FILES_TO_OVERWRITE_IN_FOLDER_0", resourceCulture); }
        }

        internal static string TOTAL_SUM_IS_LESS_THAN_ZUM_MESSAGE {
            get { return ResourceManager.GetString("TOTAL_SUM_IS_LESS_THAN_ZUM_MESSAGE", resourceCulture); }
        }

        internal static string TOTAL_SUM_VALUE_ERROR_MESSAGE {
            get { return ResourceManager.GetString("TOTAL_SUM_VALUE_ERROR_MESSAGE", resourceCulture); }
        }

        internal static string VALUE_IS_NOT_ALLOWED_FOR_THIS_ITEM {
            get { return ResourceManager.GetString("VALUE_IS_NOT_ALLOWED_FOR_THIS_ITEM", resourceCulture); }
        }

        internal static string VZPResponseReport {
            get { return ResourceManager.GetString("VZPResponseReport", resourceCulture); }
        }

        internal static string VZP_B2B_ONLY_USING {
            get { return ResourceManager.GetString("VZP_B2B_ONLY_USING", resourceCulture); }
        }

        internal static string WANT_REPLACE_CERT_FOR_ALL_THESE_HICS_QUESTION {
            get { return ResourceManager.GetString("WANT_REPLACE_CERT_FOR_ALL_THESE_HICS_QUESTION", resourceCulture); }
        }

        internal static string WARNING {
            get { return ResourceManager.GetString("WARNING", resourceCulture); }
        }

        internal static string YOU_MUST_PROVIDE_SMS_CODE {
            get { return ResourceManager.GetString("YOU_MUST_PROVIDE_SMS_CODE", resourceCulture); }
        }

        internal static string ZIP_CODE_CONTRACTUAL_0 {
            get { return ResourceManager.GetString("ZIP_CODE_CONTRACTUAL_0", resourceCulture); }
        }

        internal static string ZIP_CODE_ON_INVOICE_0 {
            get { return ResourceManager.GetString("ZIP_CODE_ON_INVOICE_0", resourceCulture); }
        }

        internal static string BATCH_EXPORT {
            get { return ResourceManager.GetString("BATCH_EXPORT", resourceCulture); }
        }

        internal static string BATCH_EXPORT_EXCEPTION_PREFIX_MESSAGE {
            get { return ResourceManager.GetString("BATCH_EXPORT_EXCEPTION_PREFIX_MESSAGE", resourceCulture); }
        }

        internal static string BOOK_OF_SUBMISSIONS {
            get { return ResourceManager.GetString("BOOK_OF_SUBMISSIONS", resourceCulture); }
        }

        internal static string CANCEL {
            get { return ResourceManager.GetString("CANCEL", resourceCulture); }
        }

        internal static string CERTIFICATES_EXPIRATION_WARING_DATE_0 {
            get { return ResourceManager.GetString("CERTIFICATES_EXPIRATION_WARING_DATE_0", resourceCulture); }
        }

        internal static string CERTIFICATES_EXPIRED_ANOTHER_WILL_EXPIRE_SOON_DATE_0 {
            get { return ResourceManager.GetString("CERTIFICATES_EXPIRED_ANOTHER_WILL_EXPIRE_SOON_DATE_0", resourceCulture); }
        }

        internal static string CERTIFICATE_EXPIRED_ANOTHER_WILL_EXPIRE_SOON_DATE_0 {
            get { return ResourceManager.GetString("CERTIFICATE_EXPIRED_ANOTHER_WILL_EXPIRE_SOON_DATE_0", resourceCulture); }
        }

        internal static string CERTIFICATE_EXPIRED_DATE_0 {
            get { return ResourceManager.GetString("CERTIFICATE_EXPIRED_DATE_0", resourceCulture); }
        }

        internal static string CLOSE {
            get { return ResourceManager.GetString("CLOSE", resourceCulture); }
        }

        internal static string COMMENT {
            get { return ResourceManager.GetString("COMMENT", resourceCulture); }
        }

        internal static string COMMON_SETTINGS {
            get { return ResourceManager.GetString("COMMON_SETTINGS", resourceCulture); }
        }

        internal static string COMMUNICATION {
            get { return ResourceManager.GetString("COMMUNICATION", resourceCulture); }
        }

        internal static string COMMUNICATION_VERIFICATION_FAILED_WITH_CODE_0 {
            get { return ResourceManager.GetString("COMMUNICATION_VERIFICATION_FAILED_WITH_CODE_0", resourceCulture); }
        }

        internal static string COMMUNICATION_VERIFIED_SUCCESSFULY {
            get { return ResourceManager.GetString("COMMUNICATION_VERIFIED_SUCCESSFULY", resourceCulture); }
        }

        internal static string CONTACT_PHONE_0 {
            get { return ResourceManager.GetString("CONTACT_PHONE_0", resourceCulture); }
        }

        internal static string CROSSROADS_CAPTION {
            get { return ResourceManager.GetString("CROSSROADS_CAPTION", resourceCulture); }
        }

        internal static string CROSSROADS_INFO_0_1_2 {
            get { return ResourceManager.GetString("CROSSROADS_INFO_0_1_2", resourceCulture); }
        }

        internal static string DELETE_PASSWORD {
            get { return ResourceManager.GetString("DELETE_PASSWORD", resourceCulture); }
        }

        internal static string DIRECTORY_NOT_FOUND_EXCEPTION_0 {
            get { return ResourceManager.GetString("DIRECTORY_NOT_FOUND_EXCEPTION_0", resourceCulture); }
        }

        internal static string DISK_EXCEPTION {
            get { return ResourceManager.GetString("DISK_EXCEPTION", resourceCulture); }
        }

        internal static string ERROR {
            get { return ResourceManager.GetString("ERROR", resourceCulture); }
        }

        internal static string FDAVKA_FILE_TYPE_DESCRIPTION {
            get { return ResourceManager.GetString("FDAVKA_FILE_TYPE_DESCRIPTION", resourceCulture); }
        }

        internal static string FOLDER_FOR_BATCH_EXPORT_DIALOG_DESCRIPTION {
            get { return ResourceManager.GetString("FOLDER_FOR_BATCH_EXPORT_DIALOG_DESCRIPTION", resourceCulture); }
        }

        internal static string HCP_0 {
            get { return ResourceManager.GetString("HCP_0", resourceCulture); }
        }

        internal static string HCP_ID {
            get { return ResourceManager.GetString("HCP_ID", resourceCulture); }
        }

        internal static string HCP_ID_IS_REQUIRED {
            get { return ResourceManager.GetString("HCP_ID_IS_REQUIRED", resourceCulture); }
        }

        internal static string HCP_ID_MUST_BE_PROVIDED {
            get { return ResourceManager.GetString("HCP_ID_MUST_BE_PROVIDED", resourceCulture); }
        }

        internal static string HTTPS_CERTIFICATE_NOT_TRUSTED_0_1_2_3 {
            get { return ResourceManager.GetString("HTTPS_CERTIFICATE_NOT_TRUSTED_0_1_2_3", resourceCulture); }
        }

        internal static string INVALID_PORTAL_URL {
            get { return ResourceManager.GetString("INVALID_PORTAL_URL", resourceCulture); }
        }

        internal static string KDAVKA_FILE_TYPE_DESCRIPTION {
            get { return ResourceManager.GetString("KDAVKA_FILE_TYPE_DESCRIPTION", resourceCulture); }
        }

        internal static string NO {
            get { return ResourceManager.GetString("NO", resourceCulture); }
        }

        internal static string ORG_NUM_0 {
            get { return ResourceManager.GetString("ORG_NUM_0", resourceCulture); }
        }

        internal static string PASSWORD {
            get { return ResourceManager.GetString("PASSWORD", resourceCulture); }
        }

        internal static string PORTAL_URL_IS_REQUIRED {
            get { return ResourceManager.GetString("PORTAL_URL_IS_REQUIRED", resourceCulture); }
        }

        internal static string PORTAL_URL_MUST_BEGIN_WITH_HTTPS {
            get { return ResourceManager.GetString("PORTAL_URL_MUST_BEGIN_WITH_HTTPS", resourceCulture); }
        }

        internal static string PORTAL_URL_MUST_BEGIN_WITH_HTTP_OR_HTTPS {
            get { return ResourceManager.GetString("PORTAL_URL_MUST_BEGIN_WITH_HTTP_OR_HTTPS", resourceCulture); }
        }

        internal static string PVZP_ACCESS_REQUEST_EMAIL_ADDRESS {
            get { return ResourceManager.GetString("PVZP_ACCESS_REQUEST_EMAIL_ADDRESS", resourceCulture); }
        }

        internal static string PVZP_ACCESS_REQUEST_EMAIL_ADDRESS2 {
            get { return ResourceManager.GetString("PVZP_ACCESS_REQUEST_EMAIL_ADDRESS2", resourceCulture); }
        }

        internal static string PVZP_ACCESS_REQUEST_EMAIL_BODY {
            get { return ResourceManager.GetString("PVZP_ACCESS_REQUEST_EMAIL_BODY", resourceCulture); }
        }

        internal static string PVZP_ACCESS_REQUEST_EMAIL_SUBJECT {
            get { return ResourceManager.GetString("PVZP_ACCESS_REQUEST_EMAIL_SUBJECT", resourceCulture); }
        }

        internal static string PWD_SAVED_ALCATRAZ_WATERMARK {
            get { return ResourceManager.GetString("PWD_SAVED_ALCATRAZ_WATERMARK", resourceCulture); }
        }

        internal static string REFRESH {
            get { return ResourceManager.GetString("REFRESH", resourceCulture); }
        }

        internal static string REPAIR_EXPORT_SETTINGS_AND_TRY_AGAIN_MESSAGE {
            get { return ResourceManager.GetString("REPAIR_EXPORT_SETTINGS_AND_TRY_AGAIN_MESSAGE", resourceCulture); }
        }

        internal static string SAVED_PWD_DELETE_CONFIRMATION {
            get { return ResourceManager.GetString("SAVED_PWD_DELETE_CONFIRMATION", resourceCulture); }
        }

        internal static string SAVE_TO_DISK {
            get { return ResourceManager.GetString("SAVE_TO_DISK", resourceCulture); }
        }

        internal static string SEND {
            get { return ResourceManager.GetString("SEND", resourceCulture); }
        }

        internal static string SEND_LATER {
            get { return ResourceManager.GetString("SEND_LATER", resourceCulture); }
        }

        internal static string SETTINGS {
            get { return ResourceManager.GetString("SETTINGS", resourceCulture); }
        }

        internal static string SPECIFIC_BATCH_EXPORT_SETTINGS {
            get { return ResourceManager.GetString("SPECIFIC_BATCH_EXPORT_SETTINGS", resourceCulture); }
        }

        internal static string SUBMISSION_WAS_SUPERSEDED_BY_NEW_SUBMISSION_FROM_0 {
            get { return ResourceManager.GetString("SUBMISSION_WAS_SUPERSEDED_BY_NEW_SUBMISSION_FROM_0", resourceCulture); }
        }

        internal static string UNKNOWN_DAVKA_FILE {
            get { return ResourceManager.GetString("UNKNOWN_DAVKA_FILE", resourceCulture); }
        }

        internal static string USER {
            get { return ResourceManager.GetString("USER", resourceCulture); }
        }

        internal static string USERNAME_IS_REQUIRED {
            get { return ResourceManager.GetString("USERNAME_IS_REQUIRED", resourceCulture); }
        }

        internal static string USER_CANCELLED_EXCEPTION {
            get { return ResourceManager.GetString("USER_CANCELLED_EXCEPTION", resourceCulture); }
        }

        internal static string USER_IS_REQUIRED {
            get { return ResourceManager.GetString("USER_IS_REQUIRED", resourceCulture); }
        }

        internal static string USE_ALWAYS {
            get { return ResourceManager.GetString("USE_ALWAYS", resourceCulture); }
        }

        internal static string WITH_REGARDS_0 {
            get { return ResourceManager.GetString("WITH_REGARDS_0", resourceCulture); }
        }

        internal static string WIZARD_FOOTER_TEXT {
            get { return ResourceManager.GetString("WIZARD_FOOTER_TEXT", resourceCulture); }
        }

        internal static string WIZARD_FOOTER_TIME_FORMAT {
            get { return ResourceManager.GetString("WIZARD_FOOTER_TIME_FORMAT", resourceCulture); }
        }

        internal static string WORKPLACE_CODE_0 {
            get { return ResourceManager.GetString("WORKPLACE_CODE_0", resourceCulture); }
        }

        internal static string YES {
            get { return ResourceManager.GetString("YES", resourceCulture); }
        }

        internal static string ZP_CONFIGURATION_CAPTION_0 {
            get { return ResourceManager.GetString("ZP_CONFIGURATION_CAPTION_0", resourceCulture); }
        }

        internal static string _0_ {
            get { return ResourceManager.GetString("_0_", resourceCulture); }
        }

        internal static Bitmap cert_remove {
            get { return GetBitmap("cert_remove"); }
        }

        internal static Bitmap cert_info {
            get { return GetBitmap("cert_info"); }
        }

        internal static Bitmap cert_select {
            get { return GetBitmap("cert_select"); }
        }

        internal static Bitmap InfoIcon {
            get { return GetBitmap("InfoIcon"); }
        }

        internal static Bitmap Warning16x16 {
            get { return GetBitmap("Warning16x16"); }
        }

        internal static Bitmap Info16x16 {
            get { return GetBitmap("Info16x16"); }
        }

        internal static Bitmap Error16x16 {
            get { return GetBitmap("Error16x16"); }
        }

        internal static Bitmap CircleArrows {
            get { return GetBitmap("CircleArrows"); }
        }

        internal static Bitmap OK {
            get { return GetBitmap("OK"); }
        }

        internal static Bitmap HeaderColor {
            get { return GetBitmap("HeaderColor"); }
        }

        internal static Bitmap header {
            get { return GetBitmap("header"); }
        }

        internal static Bitmap close {
            get { return GetBitmap("close"); }
        }

        internal static Bitmap otaznik {
            get { return GetBitmap("otaznik"); }
        }

        internal static Bitmap Settings {
            get { return GetBitmap("Settings"); }
        }

        internal static Bitmap Working48x48 {
            get { return GetBitmap("Working48x48"); }
        }

        internal static Icon AMICUS {
            get { return GetIcon("AMICUS"); }
        }

        internal static Icon CancelledByUserIcon {
            get { return GetIcon("CancelledByUserIcon"); }
        }

        internal static Icon DENTIST {
            get { return GetIcon("DENTIST"); }
        }

        internal static Icon DeletedIcon {
            get { return GetIcon("DeletedIcon"); }
        }

        internal static Icon ErrorIcon {
            get { return GetIcon("ErrorIcon"); }
        }

        internal static Icon MEDICUS {
            get { return GetIcon("MEDICUS"); }
        }

        internal static Icon ManuallyMarkedAsSentIcon {
            get { return GetIcon("ManuallyMarkedAsSentIcon"); }
        }

        internal static Icon PCDENT {
            get { return GetIcon("PCDENT"); }
        }

        internal static Icon PCDOKTOR {
            get { return GetIcon("PCDOKTOR"); }
        }

        internal static Icon PartiallySendOKIcon {
            get { return GetIcon("PartiallySendOKIcon"); }
        }

        internal static Icon ReadyToSendIcon {
            get { return GetIcon("ReadyToSendIcon"); }
        }

        internal static Icon SavedToDiskIcon {
            get { return GetIcon("SavedToDiskIcon"); }
        }

        internal static Icon SendFinishedSuccessfulyIcon {
            get { return GetIcon("SendFinishedSuccessfulyIcon"); }
        }

        internal static Icon SendFinishedWithErrorIcon {
            get { return GetIcon("SendFinishedWithErrorIcon"); }
        }

        internal static Icon SendOKIcon {
            get { return GetIcon("SendOKIcon"); }
        }

        internal static Icon SendingFailedIcon {
            get { return GetIcon("SendingFailedIcon"); }
        }

        internal static Icon SendingIcon {
            get { return GetIcon("SendingIcon"); }
        }

        internal static Icon ServerReturnedErrorIcon {
            get { return GetIcon("ServerReturnedErrorIcon"); }
        }

        internal static Icon SigningIcon {
            get { return GetIcon("SigningIcon"); }
        }

    }
}
