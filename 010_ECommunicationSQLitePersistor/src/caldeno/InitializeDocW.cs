/*
 * Reads typed settings out of an initialization XML element using relative XPath, and never
 * modifies the element. Each required value has a Try method and a property. The Try method
 * returns false with null or Guid.Empty when the node is missing, blank or unparsable; the
 * property calls it and throws ArgumentException instead. Top-level children hold ids and
 * connection details, while the aisDb child holds the manifest, modules and deployed product
 * versions. Nothing is cached, so every access queries the XML again.
 */
using System;
using System.Xml;

namespace caldeno
{
	/// <summary>
	/// Wraper for InitializeDoc
	/// </summary>
	internal class InitializeDocW
	{
		private XmlElement element;

		public InitializeDocW(XmlElement initializeDoc)
		{
			this.element = initializeDoc;
		}

		public Guid AisDbid
		{
			get
			{
				Guid aisDbId;
				if (!TryGetAisDbid(out aisDbId))
				{
					throw new ArgumentException(string.Format("V initializeDoc není uveden AisDbid nebo je špatně naformátovaný"));
				}

				return aisDbId;
			}
		}

		public string AisType
		{
			get
			{
				// The text is not trimmed, unlike AisUrl, and an empty element yields "" rather
				// than null.
				XmlNode aisTypeElement = element.SelectSingleNode("aisDb/aisType");

				string aisType = aisTypeElement != null && aisTypeElement.InnerText != null ? aisTypeElement.InnerText : null;

				return aisType;
			}
		}

		public string AisUrl
		{
			get
			{
				XmlNode aisUrlElement = element.SelectSingleNode("aisDb/aisUrl");
				string aisUrl = aisUrlElement != null && aisUrlElement.InnerText != null ? aisUrlElement.InnerText.Trim() : null;

				return aisUrl;
			}
		}

		public XmlElement Manifest
		{
			get
			{
				// The local variable shadows the field, so the lookup goes through this.element
				// explicitly.
				XmlElement element = this.element.SelectSingleNode("aisDb") as XmlElement;
				if (element == null)
				{
					throw new ArgumentException(string.Format("V initializeDoc není uveden Manifest, tedy element aisDb"));
				}

				return element;
			}
		}

		public string NetType
		{
			get
			{
				string netType;
				if (!TryGetNetType(out netType))
				{
					throw new ArgumentException(string.Format("V initializeDoc není uveden NetType nebo je špatně naformátovaný"));
				}

				return netType;
			}
		}

		public string ServerName
		{
			get
			{
				string ServerName;
				if (!TryGetServerName(out ServerName))
				{
					throw new ArgumentException(string.Format("V initializeDoc není uveden ServerName nebo je špatně naformátovaný"));
				}

				return ServerName;
			}
		}

		public string ServerPort
		{
			get
			{
				string ServerPort;
				if (!TryGetServerPort(out ServerPort))
				{
					throw new ArgumentException(string.Format("V initializeDoc není uveden ServerPort nebo je špatně naformátovaný"));
				}

				return ServerPort;
			}
		}

		public bool GetIsEBookingActive()
		{
			// The module counts as active only by being present; the node's content and other
			// attributes are ignored.
			return element.SelectSingleNode("aisDb/modules/module[@name='ebooking']") != null;
		}

		public override string ToString()
		{
			// Every listed property throws when its value is missing, so ToString throws too for
			// an incomplete document.
			return $"InitializeDocW|{AisDbid}|{NetType}|{ServerName}|{ServerPort}|{Manifest}";
		}

		public bool TryGetAisDbid(out Guid aisDbId)
		{
			var result = true;
			XmlNode element = this.element.SelectSingleNode("AisDbid");
			// Whitespace-only text fails, and " 3f2504e0-4f89-11d3-9a0c-0305e82c3301 " parses
			// after trimming.
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText) || !Guid.TryParse(element.InnerText.Trim(), out aisDbId))
			{
				result = false;
				aisDbId = Guid.Empty;
			}

			return result;
		}

		public bool TryGetDentistConnectionString(out string result)
		{
			bool isOk;
			XmlNode element = this.element.SelectSingleNode("DentistConnectionString");
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText))
			{
				result = null;
				isOk = false;
			}
			else
			{
				result = element.InnerText.Trim();
				isOk = true;
			}

			return isOk;
		}

		public bool TryGetDentistGuidZZ(out Guid result)
		{
			bool isOk;
			XmlNode element = this.element.SelectSingleNode("DentistGuidZZ");
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText))
			{
				result = Guid.Empty;
				isOk = false;
			}
			else
			{
				// The text goes to Guid.TryParse without a trim, unlike the other readers.
				isOk = Guid.TryParse(element.InnerText, out result);
			}

			return isOk;
		}

		public bool TryGetEbookingServerVersion(out Version serverVersion)
		{
			// Both version readers share TryGetServerVersion and differ only in the fixed product
			// code they pass.
			return TryGetServerVersion("{CF314AF7-682B-4C77-B164-6FB0080D2726}", out serverVersion);
		}

		public bool TryGetEcommunicationServerVersion(out Version serverVersion)
		{
			return TryGetServerVersion("{3850A53F-8A0E-45E1-9F11-D801237D3694}", out serverVersion);
		}

		public bool TryGetNetType(out string result)
		{
			bool isOk;
			XmlNode element = this.element.SelectSingleNode("NetType");
			// The text must parse as an int but is returned as trimmed text, so " 2 " gives "2"
			// and "abc" fails.
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText) || !int.TryParse(element.InnerText.Trim(), out int value))
			{
				isOk = false;
				result = null;
			}
			else
			{
				result = element.InnerText.Trim();
				isOk = true;
			}

			return isOk;
		}

		public bool TryGetServerName(out string serverName)
		{
			bool isOk;
			XmlNode element = this.element.SelectSingleNode("ServerName");
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText))
			{
				isOk = false;
				serverName = null;
			}
			else
			{
				isOk = true;
				serverName = element.InnerText.Trim();
			}

			return isOk;
		}

		public bool TryGetServerPort(out string result)
		{
			bool isOk;
			XmlNode element = this.element.SelectSingleNode("ServerPort");
			// The port is only checked for non-blank text; "abc" is returned as is.
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText))
			{
				result = null;
				isOk = false;
			}
			else
			{
				result = element.InnerText.Trim();
				isOk = true;
			}

			return isOk;
		}

		private bool TryGetServerVersion(string serverModulProductCode, out Version serverVersion)
		{
			// The code is matched twice: once on the product element and once on its s child, and
			// the pv attribute of that child is read.
			string xpath = $"aisDb/deploy/product[@productCode='{serverModulProductCode}']/s[@pc='{serverModulProductCode}']/@pv";
			XmlNode element = this.element.SelectSingleNode(xpath);
			bool result;
			if (element == null || String.IsNullOrWhiteSpace(element.InnerText))
			{
				serverVersion = null;
				result = false;
			}
			else
			{
				// Version.TryParse needs at least major.minor, so "1.2.3" succeeds while "1"
				// returns false with a null version.
				result = Version.TryParse(element.InnerText, out serverVersion);
			}

			return result;
		}
	}
}
