/*
 * Creates MSQL.ISqlClient instances by loading the msqlcnet assembly at run time and instantiating
 * its MSQL.SqlClientSharp type through reflection. The second overload also looks at the loaded
 * assembly's version and at whether login information was given. From those two facts it chooses
 * which constructor arguments to pass and which form of service URL to hand back through msqlUrl.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;

using valvivex.lib.cgmserver;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Object SQL databáze
    /// </summary>
    public class DbTools
    {
        /// <summary>
        /// Vytvoří SQL databázi
        /// </summary>
        public static MSQL.ISqlClient CreateDb()
        {
            Assembly msqlAssembly = Assembly.Load("msqlcnet, PublicKeyToken=78e00a37dbb6a03f");
            if (msqlAssembly == null)
                throw new InvalidOperationException("Nepodarilo se zavest knihovnu msqlcnet");

            // An empty argument array selects the public parameterless constructor of
            // MSQL.SqlClientSharp; the result is cast to the interface.
            return (MSQL.ISqlClient)msqlAssembly.CreateInstance("MSQL.SqlClientSharp", false,
                BindingFlags.Instance |
                BindingFlags.Public, null,
                new object[0],
                CultureInfo.CurrentCulture,
                null);
        }

        /// <summary>
        /// Vytvoří SQL databázi
        /// </summary>
        /// <param name="loginInfo">Informace o přihlášení k serveru. Pokud null, vytvoří se jen objekt</param>
        /// <param name="serverName">Jmeno serveru</param>
        /// <param name="serverPort">Port serveru</param>
        /// <param name="aisDbId">ID AIS databáze</param>
        /// <param name="msqlUrl">Webová adresa databáze</param>
        /// <returns></returns>
        public static MSQL.ISqlClient CreateDb(ICgmserverInvokerCore loginInfo, string serverName, string serverPort, Guid aisDbId, out string msqlUrl)
        {
            Assembly msqlAssembly = Assembly.Load("msqlcnet, PublicKeyToken=78e00a37dbb6a03f");
            if (msqlAssembly == null)
                throw new InvalidOperationException("Nepodarilo se zavest knihovnu msqlcnet");

            // The version of the library that actually loaded, not a referenced one, decides the
            // branch below.
            Version msqlcnetVersion = msqlAssembly.GetName().Version;

            object[] args;
            if (loginInfo != null && new Version(1, 1, 4, 49).CompareTo(msqlcnetVersion) < 0) //1.1.4.49
            {
                args = new object[] { loginInfo };
                msqlUrl = string.Format("https://{0}:{1}/ecommunication/ecommunication-1/msql.svc",
                                            serverName, serverPort);
            }
            else
            {
                args = new object[0];
                // This URL embeds aisDbId in "N" format, which is 32 hex digits without hyphens,
                // and the client is built with the parameterless constructor.
                msqlUrl = string.Format("https://{0}:{1}/a/{2}/ecommunication/ecommunication-1/msql.svc",
                                            serverName, serverPort, aisDbId.ToString("N"));

            }
            // Logs the chosen URL, the library version and loginInfo's ToString text to the trace
            // listeners.
            Trace.WriteLine(string.Format("msqlUrl: {0}|msqlcnetVersion: {1}|loginInfo: {2}",
                                            msqlUrl, msqlcnetVersion, loginInfo));

            // args must match a public constructor of SqlClientSharp: one taking the loginInfo
            // object, or one taking nothing.
            return (MSQL.ISqlClient)msqlAssembly.CreateInstance("MSQL.SqlClientSharp", false,
                BindingFlags.Instance |
                BindingFlags.Public, null,
                args,
                CultureInfo.CurrentCulture,
                null);
        }
    }
}
