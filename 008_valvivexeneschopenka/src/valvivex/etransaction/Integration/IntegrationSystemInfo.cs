using System;
using System.Configuration;
using System.Linq;

namespace valvivex.etransaction.Integration
{
    /// <summary>
    /// Popis integrovaného systému (meddi, medevio): kód pro URI integračního serveru, jméno pro texty oken
    /// a odkazy na dokumentaci a demo (appSettings "{kód}.DocumentationUrl", "{kód}.DemoInfoUrl").
    /// </summary>
    public class IntegrationSystemInfo
    {
        private static readonly IntegrationSystemInfo[] known =
        {
            new IntegrationSystemInfo("meddi", "MEDDI"),
            new IntegrationSystemInfo("medevio", "Medevio"),
        };

        private IntegrationSystemInfo(string integrationSystemCode, string systemName)
        {
            IntegrationSystemCode = integrationSystemCode;
            SystemName = systemName;
        }

        public static IntegrationSystemInfo Default => known[0];

        public string IntegrationSystemCode { get; private set; }

        public string SystemName { get; private set; }

        public string DocumentationUrl => ConfigurationManager.AppSettings[IntegrationSystemCode + ".DocumentationUrl"];

        public string DemoInfoUrl => ConfigurationManager.AppSettings[IntegrationSystemCode + ".DemoInfoUrl"];

        /// <summary>
        /// Systém podle jména z AIS (bez ohledu na velikost písmen); prázdné jméno dává výchozí systém, neznámé vyhodí výjimku.
        /// </summary>
        public static IntegrationSystemInfo Resolve(string integracion)
        {
            if (string.IsNullOrWhiteSpace(integracion))
            {
                return Default;
            }
            var info = known.FirstOrDefault(i => i.IntegrationSystemCode.Equals(integracion.Trim(), StringComparison.OrdinalIgnoreCase));
            if (info == null)
            {
                throw new ArgumentException(string.Format("Neznámý integrovaný systém '{0}'.", integracion), "integracion");
            }
            return info;
        }
    }
}
