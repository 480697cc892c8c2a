/*
 * Wraps an initializeDoc XmlElement and reads configuration out of it with XPath. Each TryGet
 * method returns false and a default out value when its node is missing, blank or unparsable, so
 * lookups never throw. The properties build on the TryGet methods: AisDbid, NetType, AisType,
 * AisUrl and Manifest throw ArgumentException when absent. ServerName and ServerPort only log a
 * warning and return null. Enablement and schema version are taken from the aisDb/deploy and
 * aisDb/schemas subtrees.
 */
using System;
using System.Reflection;
using System.Xml;

using System.Xml.Serialization;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    public class InitializeDocW : IServerIDInitializeDoc
    {
        /// <summary>
        /// The element is set once in the constructor, and every lookup is relative to it, so it
        /// must not be null.
        /// </summary>
        private XmlElement element { get; set; }


        public InitializeDocW(XmlElement initializeDoc)
        {
            element = initializeDoc;
        }

        public System.Guid AisDbid
        {
            get
            {
                Guid result;
                if (!TryGetAisDbid(out result))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisDbid nebo je špatně naformátovaný"));
                return result;
            }
        }

        public XmlElement Manifest
        {
            get
            {
            	// Returns the aisDb child element itself, which the deploy and schema lookups
            	// below also search.
            	XmlElement result = element.SelectSingleNode("aisDb") as XmlElement;
                if (result == null)
                    throw new ArgumentException(string.Format("V initializeDoc není uveden Manifest, tedy element aisDb"));
                return result;
            }
        }

        public string NetType
        {
            get
            {
                string result;
                if (!TryGetNetType(out result))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden NetType nebo je špatně naformátovaný"));
                return result;
            }
        }

        public string ServerName
        {
            get
            {
                string result;
                // Unlike most other properties, a missing value only logs a warning and does not
                // throw, so callers can receive null.
                if (!TryGetServerName(out result))
                    Logger.Warning(MethodBase.GetCurrentMethod(), new LoggerParams("InitializeDocW", "V initializeDoc není uveden ServerName nebo je špatně naformátovaný"));
                return result;
            }
        }

        public string ServerPort
        {
            get
            {
                string result;
                // Like ServerName, a missing port is logged and returned as null rather than
                // throwing.
                if (!TryGetServerPort(out result))
                    Logger.Warning(MethodBase.GetCurrentMethod(), new LoggerParams("InitializeDocW", "V initializeDoc není uveden ServerPort nebo je špatně naformátovaný"));
                return result;
            }
        }


        public string AisType
        {
            get
            {
                string result;
                if (!TryGetAisType(out result))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisType", ""));
                return result;

            }
        }


        public string AisUrl
        {
            get
            {
                string result;
                if (!TryGetAisUrl(out result))
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisUrl", ""));
                return result;
            }
        }


        public override string ToString()
        {
            // Reads AisDbid, NetType and Manifest through their throwing properties, so ToString
            // throws ArgumentException when any of them is missing.
            return string.Format("InitializeDocW|{0}|{1}|{2}|{3}|{4}", AisDbid, NetType, ServerName, ServerPort, Manifest);
        }

        public bool TryGetAisDbid(out Guid aisDbId)
        {
            bool result = true;
            XmlNode res = element.SelectSingleNode("AisDbid");

            // The text is trimmed before parsing. A missing node, blank text or a non-GUID all
            // give false and Guid.Empty.
            if ((res == null)
                || string.IsNullOrWhiteSpace(res.InnerText)
                || !Guid.TryParse(res.InnerText.Trim(), out aisDbId))
            {
                result = false;
                aisDbId = Guid.Empty;
            }
            return result;
        }


        public bool TryGetDentistConnectionString(out string result)
        {
            bool success;
            XmlNode resultNode = element.SelectSingleNode("DentistConnectionString");
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
            {
                result = null;
                success = false;
            }
            else
            {
                result = resultNode.InnerText.Trim();
                success = true;
            }

            return success;

        }

        public bool TryGetDentistGuidZZ(out Guid result)
        {
            bool success;
            XmlNode resultNode = element.SelectSingleNode("DentistGuidZZ");
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
            {
                result = Guid.Empty;
                success = false;
            }
            else
            {
                // The text is parsed without trimming, unlike AisDbid, so surrounding whitespace
                // makes the parse fail and returns false.
                success = Guid.TryParse(resultNode.InnerText, out result);
            }

            return success;

        }


        public bool TryGetEneschopenkaEnable()
        {
			bool success;
			string path;
			int version = 0;
			XmlNode resultNode;
			// The ls attribute of the s element under the deploy product with this productCode is
			// read; its first eight characters are treated as a number.
			string packagePath = "aisDb/deploy/product[@productCode='{8FE2C676-72E8-4024-9066-710FE32112E8}']/s/@ls";
            resultNode = element.SelectSingleNode(packagePath);
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
			{
				path = "";
			}
			else
			{
				path = resultNode.InnerText;
				// A failed parse leaves version at 0. Text shorter than eight characters makes
				// Substring throw ArgumentOutOfRangeException.
				int.TryParse(path.Substring(0, 8), out version);
			}

			// When the product entry exists, the eneschopenka schema element must also be present.
			// Without the entry, success is true, but version stays 0, so the final check still
			// returns false.
			if (path != "")
			{
				packagePath = "aisDb/schemas/schema[@name='eneschopenka']";
				resultNode = element.SelectSingleNode(packagePath);
				if ((resultNode == null))
				{
					success = false;
				}
				else
				{
					success = true;
				}
			}
			else
			{
				success = true;
			}
			// Enabled only when that leading number is greater than 20191101; for example,
			// 20191101 itself returns false.
			return (success && (version > 20191101));

		}

		public bool TryGetEneschopenkaVersion(out int version)
        {
            // version is 0 whenever false is returned, so callers may read it without checking the
            // result.
            version = 0;
            bool success;
            string packagePath = "aisDb/schemas/schema[@name='eneschopenka']/manifestEntry/@value";
            XmlNode resultNode = element.SelectSingleNode(packagePath);
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
            {
                success = false;
            }
            else
            {
                // The manifestEntry value must be a plain integer; text with surrounding
                // whitespace or a dotted version string fails to parse.
                success = int.TryParse(resultNode.InnerText, out version);
            }
            return success;

        }

        public bool TryGetAisType(out string result)
        {
            bool success = true;
            XmlNode resultNode = element.SelectSingleNode("aisDb/aisType");
            if ((resultNode == null) || string.IsNullOrWhiteSpace(resultNode.InnerText))
            {
                success = false;
                // On failure the out value is string.Empty, not null, as in TryGetAisUrl but
                // unlike the server and NetType lookups.
                result = string.Empty;
            }
            else
            {
                result = resultNode.InnerText.Trim();
            }
            return success;
        }

        public bool TryGetAisUrl(out string result)
        {
            bool success = true;
            XmlNode resultNode = element.SelectSingleNode("aisDb/aisUrl");
            if ((resultNode == null) || string.IsNullOrWhiteSpace(resultNode.InnerText))
            {
                success = false;
                result = string.Empty;
            }
            else
            {
                result = resultNode.InnerText.Trim();
            }
            return success;
        }

        public bool TryGetNetType(out string result)
        {
            bool success;
            XmlNode resultNode = element.SelectSingleNode("NetType");
            int temp;
            // NetType must parse as an integer but is returned as the trimmed string, not as the
            // number.
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)) || !int.TryParse(resultNode.InnerText.Trim(), out temp))
            {
                success = false;
                result = null;
            }
            else
            {
                result = resultNode.InnerText.Trim();
                success = true;
            }

            return success;
        }

        public bool TryGetServerName(out string serverName)
        {
            bool success;
            XmlNode resultNode = element.SelectSingleNode("ServerName");
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
            {
                success = false;
                serverName = null;
            }
            else
            {
                success = true;
                serverName = resultNode.InnerText.Trim();
            }

            return success;
        }

        public bool TryGetServerPort(out string result)
        {
            bool success;
            XmlNode resultNode = element.SelectSingleNode("ServerPort");
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
            {
                result = null;
                success = false;
            }
            else
            {
                result = resultNode.InnerText.Trim();
                success = true;
            }

            return success;
        }

        private bool TryGetServerVersion(string serverModulProductCode, out Version serverVersion)
        {
            // The same productCode is used both for the product element and for the s element's pc
            // attribute, and the pv attribute is parsed with Version.TryParse.
            string packagePath = string.Format("aisDb/deploy/product[@productCode='{0}']/s[@pc='{0}']/@pv", serverModulProductCode);
            XmlNode resultNode = element.SelectSingleNode(packagePath);
            if ((resultNode == null) || (string.IsNullOrWhiteSpace(resultNode.InnerText)))
            {
                serverVersion = null;
                return false;
            }
            return Version.TryParse(resultNode.InnerText, out serverVersion);
        }
    }
}
