/*
 * Wraps the initialization XmlElement and reads typed values from its child elements. Each
 * property delegates to a TryGet method. AisDbid, NetType, AisType, AisUrl and Manifest throw
 * ArgumentException with a localized message when their value is missing or malformed. ServerName
 * and ServerPort only log a warning and return null. The TryGet methods return false with
 * Guid.Empty, null or an empty string, and do not throw on a null element. ToString reads several
 * required properties, so it throws whenever one of them is missing.
 */
using valvivex.interaction.Tools;
using valvivex.interaction.logger;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.interaction
{
    /// <summary>
    /// InitializeDoc
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class InitializeDocW : IServerIDInitializeDoc
    {
        #region PipeServer interaction
        /// <summary>
        /// Set once by the constructor. Every XPath below is relative to this element.
        /// </summary>
        private XmlElement element { get; set; }
        #endregion
        /// <summary>
        /// AisDbId pro ID serveru
        /// </summary>
        public Guid AisDbid
        {
            // The text is trimmed and parsed as a Guid. For example, text "abc" or an empty
            // element fails the parse, and the getter throws.
            get { if (!TryGetAisDbid(out Guid aisDbId)) throw new ArgumentException(Localization.GetResource("inicializeDocBadFormat", "AisDbid")); return aisDbId; }
        }

        /// <summary>
        /// Zakladni element navazujuci na AisDbb
        /// </summary>
        public XmlElement Manifest
        {
            // Selects the direct child named aisDb, matched case-sensitively. A missing element,
            // or a node that is not an element, throws.
            get { XmlElement xmlResult = null; if (element.SelectSingleNode("aisDb") is XmlElement xmlElement) xmlResult = xmlElement; if (xmlResult == null) throw new ArgumentException(Localization.GetResource("inicializeDocNotManifest")); return xmlResult; }
        }

        /// <summary>
        /// NetType
        /// </summary>
        public string NetType
        {
            // The value must parse as an int but is returned as trimmed text: " 2 " gives "2", and
            // "x" throws.
            get { if (!TryGetNetType(out string result)) throw new ArgumentException(Localization.GetResource("inicializeDocBadFormat", "NetType")); return result; }
        }

        /// <summary>
        /// Server name
        /// </summary>
        public string ServerName
        {
            // Not required, so a missing or blank ServerName is only logged, and null is returned.
            get { if (!TryGetServerName(out string serverName)) Logger.Warning("V initializeDoc není uveden ServerName nebo je špatně naformátovaný"); return serverName; }
        }

        /// <summary>
        /// Server port
        /// </summary>
        public string ServerPort
        {
            // Same as ServerName. The value is not checked to be numeric, so "abc" passes through.
            get { if (!TryGetServerPort(out string result)) Logger.Warning("V initializeDoc není uveden ServerPort nebo je špatně naformátovaný"); return result; }
        }

        /// <summary>
        /// AisType
        /// </summary>
        public string AisType
        {
            // Read from the aisDb/aisType path. A missing or blank value throws.
            get { if (!TryGetAisType(out string result)) throw new ArgumentException(Localization.GetResource("inicializeDocNotElement", "AisType")); return result; }
        }

        /// <summary>
        /// AisUrl
        /// </summary>
        public string AisUrl
        {
            get { if (!TryGetAisUrl(out string result)) throw new ArgumentException(Localization.GetResource("inicializeDocNotElement", "AisUrl")); return result; }
        }

        /// <summary>
        /// InitializeDocW
        /// </summary>
        /// <param name="initializeDoc"></param>
        public InitializeDocW(XmlElement initializeDoc) => element = initializeDoc;

        /// <summary>
        /// Textová reprezentace
        /// InitializeDocW|{0}|{1}|{2}|{3}|{4}", AisDbid, NetType, ServerName, ServerPort, Manifest
        /// </summary>
        /// <returns></returns>
        public override string ToString() => $"InitializeDocW|{AisDbid}|{NetType}|{ServerName}|{ServerPort}|{Manifest}";

        #region TryGet

        /// <summary>
        /// AisDbid
        /// </summary>
        /// <param name="aisDbId"></param>
        /// <returns></returns>
        public bool TryGetAisDbid(out Guid aisDbId)
        {
            var result = true;

            aisDbId = Guid.Empty;
            // The is pattern both checks that the node exists and binds it. The null-conditional
            // makes a null element count as missing.
            if (element?.SelectSingleNode("AisDbid") is XmlNode of)
            {
                // Whitespace-only text fails before parsing. Otherwise the trimmed text must be a
                // valid Guid, or the method returns false with Guid.Empty.
                if (string.IsNullOrWhiteSpace(of.InnerText) || !Guid.TryParse(of.InnerText.Trim(), out aisDbId))
                {
                    result = false;
                    aisDbId = Guid.Empty;
                }
            } else
            {
                result = false;
            }

            return result;
        }

        public bool TryGetAisType(out string result)
        {
            var retval = true;
            // Reads a node nested under aisDb. A missing or blank node gives false and an empty
            // string, not the null that TryGetNetType and TryGetServerName return.
            if (element?.SelectSingleNode("aisDb/aisType") is XmlNode of)
            {
                if (!string.IsNullOrWhiteSpace(of.InnerText))
                    result = of.InnerText.Trim();
                else
                {
                    retval = false;
                    result = string.Empty;
                }
            } else
            {
                retval = false;
                result = string.Empty;
            }

            return retval;
        }

        public bool TryGetAisUrl(out string result)
        {
            var retval = true;
            if (element?.SelectSingleNode("aisDb/aisUrl") is XmlNode of)
            {
                if (!string.IsNullOrWhiteSpace(of.InnerText))
                    result = of.InnerText.Trim();
                else
                {
                    retval = false;
                    result = string.Empty;
                }
            } else
            {
                retval = false;
                result = string.Empty;
            }

            return retval;
        }

        public bool TryGetNetType(out string result)
        {
            // int.TryParse only validates the value, which is discarded. "12" succeeds, while
            // "1.5" fails and returns null.
            if (element?.SelectSingleNode("NetType") is XmlNode of && !string.IsNullOrWhiteSpace(of.InnerText) && int.TryParse(of.InnerText.Trim(), out _))
            {
                result = of.InnerText.Trim();
                return true;
            }
            result = null;
            return false;
        }

        public bool TryGetServerName(out string serverName)
        {
            if (element?.SelectSingleNode("ServerName") is XmlNode of && !string.IsNullOrWhiteSpace(of.InnerText))
            {
                serverName = of.InnerText.Trim();
                return true;
            }
            serverName = null;
            return false;
        }

        public bool TryGetServerPort(out string result)
        {
            // Any non-blank text is accepted and trimmed: " 8080 " gives "8080".
            if (element?.SelectSingleNode("ServerPort") is XmlNode of && !string.IsNullOrWhiteSpace(of.InnerText))
            {
                result = of.InnerText.Trim();
                return true;
            }
            result = null;
            return false;
        }
        #endregion
    }
}
