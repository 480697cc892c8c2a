/*
 * Converts the input XML into the JSON request object. Each Medicament child of the root becomes
 * one entry with its code, name, ATC data and prescribed and permanent flags; the object also gets
 * allowLio, an optional token and a two-letter stateDrugCode. Log output masks the token through
 * the WithoutToken overloads, which work on copies. The input document is emptied on success and
 * on failure, so callers cannot reuse it after the call.
 */
using valvivex.interaction.Tools;
using valvivex.lib.Token;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.interaction
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public static class JsonBuilder
    {
        /// <summary>
        /// Konvertuje xml na json string.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Json string</returns>
        public static JObject ConvertCodeToJson(Xml xml, ITokenService tokenService)
        {
            JObject result = new JObject();
            JArray drugs = new JArray();
            JArray prescDrugCodes = null;

            try
            {
                prescDrugCodes = JsonConvert.DeserializeObject<JArray>("[]");

                string rootName = xml.DocumentElement.Name;

                //Build drugs
                string str = $"{ rootName }/Medicament";
                foreach (XmlNode item in xml.SelectNodes(str))
                {
                    //získání kódů předepsaných léčiv
                    JObject xttr_item = new JObject();

                    // Optional attributes are added only when present, so a drug object may lack
                    // code, atcCode or atcName.
                    if (item.Attributes["code"] != null)
                        xttr_item.Add(new JProperty("code", item.Attributes["code"].InnerText));

                    if (item.InnerText != null)
                        xttr_item.Add(new JProperty("name", item.InnerText));

                    if (item.Attributes["atc"] != null)
                        xttr_item.Add(new JProperty("atcCode", item.Attributes["atc"].InnerText));

                    if (item.Attributes["atcname"] != null)
                        xttr_item.Add(new JProperty("atcName", item.Attributes["atcname"].InnerText));

                    // Only "1" or "true" in any letter case count as true; a missing attribute or
                    // any other text such as "yes" gives false.
                    string isPresc = item.Attributes["prescribed"]?.InnerText ?? "false";
                    xttr_item.Add(new JProperty("presc", (isPresc == "1" || isPresc.ToLower() == "true")));

                    string isPermanent = item.Attributes["permanent"]?.InnerText ?? "false";
                    xttr_item.Add(new JProperty("permanent", (isPermanent == "1" || isPermanent.ToLower() == "true")));

                    drugs.Add(xttr_item);
                }
                // The drugs value is the array's JSON text stored as a string, not a nested array,
                // and it is left out entirely when no Medicament exists.
                if (drugs.Count > 0)
                    result.Add(new JProperty("drugs", drugs.ToString()));

                string allowLio = xml.SelectSingleNode(rootName + "/AllowLio")?.InnerText ?? "false";
                bool b = allowLio == "1" || allowLio.ToLower() == "true";
                result.Add(new JProperty("allowLio", b));

                string _Token = xml.SelectSingleNode(rootName + "/Token")?.InnerText;
                // A missing or empty Token element leaves the token property out.
                if (!String.IsNullOrEmpty(_Token))
                    result.Add(new JProperty("token", _Token));

                if (xml.SelectSingleNode(rootName + "/StateCodes") != null)
                {
                    string stateCodes = xml.SelectSingleNode(rootName + "/StateCodes").InnerText.ToLower();
                    // Lower-cased and cut to at most two characters: "CZE" gives "cz", "S" gives
                    // "s".
                    result.Add(new JProperty("stateDrugCode", stateCodes.Substring(0, Math.Min(2, stateCodes.Length))));
                }
            }
            catch (System.Exception ex)
            {
                logger.Logger.Exception(ex, false,
                    new logger.LoggerParams("xml", WithoutToken(xml)),
                    new logger.LoggerParams("drugs", drugs.ToString()),
                    new logger.LoggerParams("prescDrugCodes", prescDrugCodes.ToString()),
                    new logger.LoggerParams("res", WithoutToken(result))
                    );

                // Rethrown after logging, so the caller still sees the failure; the finally block
                // empties the input XML even then.
                throw;
            }
            finally
            {
                xml.RemoveAll();
                drugs.RemoveAll();
                prescDrugCodes = null;
            }

            logger.Logger.Result(new logger.LoggerParams("return", WithoutToken(result)));
            return result;
        }

        /// <summary>
        /// Vrací text xml se skrytým tokenem.
        /// </summary>
        private static string WithoutToken(Xml xml)
        {
            // Works on a deep clone so the caller's document keeps the real token; only a Token
            // element directly under the root is masked.
            XmlNode copy = xml?.DocumentElement?.CloneNode(true);
            XmlNode tokenNode = copy?.SelectSingleNode("Token");
            if (tokenNode != null)
                tokenNode.InnerText = "***";
            return copy?.OuterXml;
        }

        /// <summary>
        /// Vrací text jsonu se skrytým tokenem.
        /// </summary>
        private static string WithoutToken(JObject json)
        {
            if (json == null)
                return null;
            // Cloned so the returned request keeps its token while the logged text shows "***".
            JObject copy = (JObject)json.DeepClone();
            if (copy["token"] != null)
                copy["token"] = "***";
            return copy.ToString();
        }

    }
}
