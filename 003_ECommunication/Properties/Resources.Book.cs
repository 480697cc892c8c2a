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
    }
}
