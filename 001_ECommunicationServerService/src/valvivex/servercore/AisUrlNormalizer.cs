using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace valvivex.servercore
{
    // PC Doktor cache:// URL DEFAULT_DOMAIN podpora v emessage serveru
    public class AisUrlNormalizer
    {
        /// <summary>
        /// Expands cache:// URLs for PC Doktor AIS to real UNC paths.
        /// </summary>
        public static string NormalizeAisUrl(string aisType, string aisUrl)
        {
            string result = aisUrl;
            // When aisType is PCDOKTOR, a null aisUrl throws here. For any other type the &&
            // short-circuits and a null URL is returned as it is.
            if (aisType == "PCDOKTOR" && aisUrl.StartsWith("cache://") && aisUrl.EndsWith("/"))
            {
                string sharedConfig = ReadSharedConfig();
                // The fallback runs only on null: an empty value from the shared file ends the
                // lookup and nothing is appended.
                if (sharedConfig == null)
                {
                    sharedConfig = ReadLocalConfig();
                }
                if (!string.IsNullOrWhiteSpace(sharedConfig))
                {
                    result += sharedConfig;
                }
            }
            return result;
        }
        private static string ReadLocalConfig()
        {
            return System.Configuration.ConfigurationManager.AppSettings["PcDoktorCacheDefaultDomain"];
        }
        private static string ReadSharedConfig()
        {
            string sharedConfig = null;
            try
            {
                FileInfo pcDoktorConsoleApp = new FileInfo(Process.GetCurrentProcess().MainModule.FileName); // ..\all\pcdoktor-console.exe
                // Looks for a directory named core directly under the parent of the executable's
                // folder. Zero or several matches leave the result null.
                DirectoryInfo[] coreDirs = pcDoktorConsoleApp.Directory.Parent.GetDirectories("core");
                if (coreDirs.Length == 1)  // pouze pokud existuje jenom jeden adresář ../all/core/...
                {
                    FileInfo[] serverCoreApps = coreDirs[0].GetFiles("valvivex.servercore.exe.config");
                    if (serverCoreApps.Length == 1)  // pouze pokud existuje jenom jedna aplikace ../all/core/valvivex.servercore.exe.config
                    {
                        FileInfo serverCoreExeConfig = serverCoreApps[0];
                        // A null XmlResolver stops the loader from fetching external DTDs or
                        // entities referenced by the file.
                        XmlDocument doc = new XmlDocument() { XmlResolver = null };
                        doc.Load(serverCoreExeConfig.FullName);
                        // Takes the value attribute of the first add element whose key matches. If
                        // no element matches, the result stays null.
                        XmlNode node = doc.SelectSingleNode("/configuration/appSettings/add[@key=\"PcDoktorCacheDefaultDomain\"]/@value");
                        if (node != null)
                        {
                            sharedConfig = node.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any path, I/O or XML failure is only traced. The null result then triggers the
                // local fallback.
                Trace.WriteLine(string.Format("Selhalo čtení valvivex.servercore.exe.config s chybou {0}", ex.ToString()));
            }
            return sharedConfig;
        }
    }
}
