using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Nástroje pro práci s JSON
    /// </summary>
    /// <remarks>Závislost na Newtonsoft.Json.dll</remarks>
    [ComVisible(false)]
    public static class JsonTool
    {
        /// <summary>
        /// Turns every SelectToken failure into null: a null json, an invalid path, or a path
        /// matching several tokens.
        /// </summary>
        private static JToken SelectSingleToken(JObject json, string path)
        {
            try { return json.SelectToken(path); }
            catch { return null; };
        }

        /// <summary>
        /// Funkce pro získání hodnoty atributu
        /// </summary>
        /// <param name="json">JSON objekt</param>
        /// <param name="path">Cesta k atributu</param>
        /// <param name="value">Hodnota atributu</param>
        /// <returns>Uspěšnost získání atributu</returns>
        public static bool SelectValue(JObject json, string path, out string value)
        {
            var result = true;
            value = "";
            try
            {
                JToken jTK = SelectSingleToken(json, path);
                if (jTK != null)
                {
                    // The string cast throws for object or array tokens. The catch turns that into
                    // false with value "".
                    value = (string)jTK;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Funkce pro získání hodnoty atributu
        /// </summary>
        /// <param name="json">JSON objekt</param>
        /// <param name="path">Cesta k atributu</param>
        /// <param name="value">Hodnota atributu</param>
        /// <returns>Uspěšnost získání atributu</returns>
        public static bool SelectValue(JObject json, string path, out DateTime value)
        {
            var result = true;
            // Stays 1 January 1900 whenever the method returns false.
            value = DateTime.Parse("1.1.1900");
            try
            {
                JToken jTK = SelectSingleToken(json, path);
                if (jTK != null)
                {
                    // Parsed with Czech culture, so day.month.year text is expected.
                    value = DateTime.Parse(jTK.ToString(), CultureInfo.CreateSpecificCulture("cs-CZ"));
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Funkce pro získání hodnoty atributu
        /// </summary>
        /// <param name="json">JSON objekt</param>
        /// <param name="path">Cesta k atributu</param>
        /// <param name="value">Hodnota atributu</param>
        /// <returns>Uspěšnost získání atributu</returns>
        public static bool SelectValue(JObject json, string path, out int value)
        {
            var result = true;
            value = 0;
            string strValue;
            if (SelectValue(json, path, out strValue))
            {
                // Returns false with value 0 for missing, non-string or non-numeric tokens.
                result = int.TryParse(strValue, out value);
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Funkce pro získání uzlu JSONu
        /// </summary>
        /// <param name="json">JSON objekt</param>
        /// <param name="path">Cesta k atributu</param>
        /// <returns>Uzel ve formě JTokenu</returns>
        public static JToken SelectNode(JObject json, string path)
        {
            return SelectSingleToken(json, path);
        }

        /// <summary>
        /// Funkce pro získání uzlu JSONu
        /// </summary>
        /// <param name="json">JSON objekt ve formě stringu</param>
        /// <param name="path">Cesta k atributu</param>
        /// <returns>Uzel ve formě JTokenu</returns>
        public static JToken SelectNode(string json, string path)
        {
            try
            {
                // Text that is not a JSON object gives null rather than an exception.
                var jsonO = JObject.Parse(json);
                return SelectSingleToken(jsonO, path);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Převede JSON na XML
        /// </summary>
        /// <param name="json">JSON objekt</param>
        /// <param name="rootElement">Název rootElementu XML</param>
        /// <returns>XML</returns>
        public static XmlDocument JsonToXml(JObject json, string rootElement = "")
        {
            // A null json throws here before the conversion's own error handling.
            return JsonToXml(json.ToString(), rootElement);
        }

        /// <summary>
        /// Převede JSON na XML
        /// </summary>
        /// <param name="json">JSON objekt ve tvaru stringu</param>
        /// <returns>XML Document</returns>
        public static XmlDocument JsonToXml(string json, string rootElement)
        {
            XmlDocument output;
            try
            {
                // With an empty rootElement the JSON must have exactly one top-level property to
                // become the XML root.
                output = JsonConvert.DeserializeXmlNode(json, rootElement);
            }
            catch (Exception e)
            {
                // Errors are returned as a document with the message in protokoly/internalError,
                // so callers must check for that element. Escape keeps characters such as < and &
                // in the message from breaking the XML.
                var xml = "<protokoly><internalError>" + System.Security.SecurityElement.Escape(e.Message) + "</internalError></protokoly>";
                output = new XmlDocument();
                output.LoadXml(xml);
            }
            return output;
        }

        /// <summary>
        /// Převede xml string na JSON string
        /// </summary>
        /// <param name="xml">XMP objekt ve stringu</param>
        /// <returns>JSON string</returns>
        public static string XmlToJsonStr(string xml)
        {
            XmlDocument vs = new XmlDocument();
            // Malformed XML throws XmlException here; nothing catches it.
            vs.LoadXml(xml);
            return XmlToJsonStr(vs);
        }

        /// <summary>
        /// Převede xml string na JSON string
        /// </summary>
        /// <param name="xml">XML objekt</param>
        /// <returns>JSON string</returns>
        public static string XmlToJsonStr(XmlDocument xml)
        {
            return Newtonsoft.Json.JsonConvert.SerializeXmlNode(xml);
        }

        /// <summary>
        /// Převede XML na JSON
        /// </summary>
        /// <param name="xml">xml objekt ve stringu</param>
        /// <returns>JSON</returns>
        public static JObject XmlToJson(string xml)
        {
            XmlDocument vs = new XmlDocument();
            // LoadXml is outside the try, so malformed XML throws. Only the conversion errors
            // become an internalError property.
            vs.LoadXml(xml);
            return XmlToJson(vs);
        }

        /// <summary>
        /// Převede XML na JSON
        /// </summary>
        /// <param name="xml">XML objekt</param>
        /// <returns>JSON</returns>
        public static JObject XmlToJson(XmlDocument xml)
        {
            try
            {
                return JObject.Parse(XmlToJsonStr(xml));
            }
            catch (Exception e)
            {
                return new JObject(new JProperty("internalError", e.Message));
            }
        }
    }
}
