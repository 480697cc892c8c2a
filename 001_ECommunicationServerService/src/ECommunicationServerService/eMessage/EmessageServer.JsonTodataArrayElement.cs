/*
 * Converts a G2 JSON reply into the DataArray XML that the eMessage service returns.
 */
using System.Linq;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace ECommunicationServerService.eMessage
{
    public partial class EmessageServer
    {
        /// <summary>
        /// Odpověď G2 ({"objekt": [{...}, ...]}) jako DataArray: za každou položku pole DataItem, v něm prvek za každou vlastnost.
        /// </summary>
        private static XmlElement JsonTodataArrayElement(JObject json)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, nothing external is fetched while the document is built.
            doc.XmlResolver = null;
            XmlElement dataArray = doc.CreateElement("DataArray");
            // Only the first property whose value is an array is used; without one the result is
            // an empty DataArray.
            var items = json.Properties().Select(p => p.Value).OfType<JArray>().FirstOrDefault();
            if (items != null)
            {
                // Array items that are not objects are skipped.
                foreach (JObject item in items.OfType<JObject>())
                {
                    XmlElement dataItem = doc.CreateElement("DataItem");
                    foreach (JProperty property in item.Properties())
                    {
                        // Property names are made into valid XML names, e.g. "a b" becomes
                        // "a_x0020_b".
                        XmlElement value = doc.CreateElement(XmlConvert.EncodeLocalName(property.Name));
                        // JSON null becomes empty text, and nested objects or arrays become their
                        // JSON text.
                        value.InnerText = property.Value.Type == JTokenType.Null ? "" : property.Value.ToString();
                        dataItem.AppendChild(value);
                    }
                    dataArray.AppendChild(dataItem);
                }
            }
            // Attaching the element as root gives the returned element a document to belong to.
            doc.AppendChild(dataArray);
            return dataArray;
        }
    }
}
