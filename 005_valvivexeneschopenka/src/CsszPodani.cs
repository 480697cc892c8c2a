using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class CsszPodani
    {
        /// <summary>
        /// Zpráva v XML
        /// </summary>
        public XmlDocument XmlPodani;
        /// <summary>
        /// API funkce
        /// </summary>
        public string TypPodani;
    }
}
