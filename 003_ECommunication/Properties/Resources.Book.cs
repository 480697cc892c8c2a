namespace ECommunication.Properties {

    // Texty knihy podani a nastaveni (Properties/Resources.resx).
    internal partial class Resources {

        internal static string NO_ROWS_IN_LIST {
            get { return ResourceManager.GetString("NO_ROWS_IN_LIST", resourceCulture); }
        }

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

        internal static string PrintSolbedex {
            get { return ResourceManager.GetString("PrintSolbedex", resourceCulture); }
        }

        internal static string PrintPvzp {
            get { return ResourceManager.GetString("PrintPvzp", resourceCulture); }
        }
    }
}
