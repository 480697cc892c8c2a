using System.Runtime.InteropServices;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.Tools
{
    /// <summary>
    /// Nástroje pro práci s JSON
    /// </summary>
    [ComVisible(false)]
    public static class JsonTool
    {
        /// <summary>
        /// JSON objekt jako XML text s kořenem rootElement, např. {"a":1} -> &lt;Result&gt;&lt;a&gt;1&lt;/a&gt;&lt;/Result&gt;;
        /// null dá prázdný kořen.
        /// </summary>
        public static string JsonToXmlStr(JObject json, string rootElement)
        {
            if (json == null)
                return new XElement(rootElement).ToString();

            return JsonConvert.DeserializeXmlNode(json.ToString(), rootElement).OuterXml;
        }
    }
}
