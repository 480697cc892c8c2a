using System.Xml;

namespace valvivex.eRecept
{
    /// <summary>
    /// Parametry vstupni fnunkce, urcene k tvorbe spravy
    /// </summary>
    /// <domainName>Sender</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    class SuklMessageParams
    {
        /// <summary>
        /// Vystavujici
        /// </summary>
        public readonly User user;
        /// <summary>
        /// Kod funkce
        /// </summary>
        public readonly SuklApi suklFunctionId;
        /// <summary>
        /// Prvky aplikacni zpravy
        /// </summary>
        public readonly XmlDocument appZprava;
        /// <summary>
        /// Input of one build request: the issuing user, the function code and the application
        /// message document.
        /// </summary>
        public SuklMessageParams(User user, SuklApi suklFunctionId, XmlDocument appZprava)
        {
            this.user = user;
            this.suklFunctionId = suklFunctionId;
            this.appZprava = appZprava;
        }
    }
}
