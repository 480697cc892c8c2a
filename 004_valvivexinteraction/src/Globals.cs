using System;

namespace valvivex.interaction
{
    /// <summary>
    /// Hodnoty sdílené modulem, plněné v ComStarter.Initialize z initializeDoc.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Globals
    {
        /// <summary>
        /// Typ hostitele (aisDb/aisType)
        /// </summary>
        public static string HostProduct { get; set; }

        /// <summary>
        /// Jméno VALVIVEX serveru (initializeDoc/ServerName)
        /// </summary>
        public static string VALVIVEXServer { get; set; }

        /// <summary>
        /// Port VALVIVEX serveru (initializeDoc/ServerPort)
        /// </summary>
        public static string VALVIVEXPort { get; set; }

        /// <summary>
        /// Chyby se ukazují oknem jen v interaktivním procesu; služba ani Mono okno neukáže.
        /// </summary>
        public static bool showErrorRequested { get; set; } = Environment.UserInteractive;

        public static string GetVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
