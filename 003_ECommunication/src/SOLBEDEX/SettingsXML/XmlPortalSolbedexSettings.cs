/*
 * Holds the list of per-company portal settings and prunes it before it is written. XmlSerializer
 * reaches the list only through SerializedSpecificPortalSettings, whose getter first cleans each
 * entry and then drops the entries left empty, so only entries that carry data become Portal
 * elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using System.Text;
using VALVIVEX.Tools.Exceptions;

using StringBuilder = System.Text.StringBuilder;

namespace ECommunication.SOLBEDEX.SettingsXML
{
	[XmlRoot("PortalSOLBEDEX", Namespace="", IsNullable=false)]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated class - should have high coupling")]
	[Serializable]
	public class XmlPortalSolbedexSettings
	{
		/// <summary>
		/// One list backs both properties, and neither has a setter, so on read the serializer adds
		/// items to this same instance.
		/// </summary>
		private volatile List<XmlPortalSolbedexSpecificSettings> _portals = new List<XmlPortalSolbedexSpecificSettings>();

		[XmlIgnore]
		public List<XmlPortalSolbedexSpecificSettings> SpecificPortalSettings
		{
			get { return _portals; }
		}

		[XmlElement("Portal")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public List<XmlPortalSolbedexSpecificSettings> SerializedSpecificPortalSettings
		{
			get
			{
				// Pruning runs on every read, including the read the serializer makes before it
				// adds items.
				ClearEmptyNodes();
				return _portals;
			}
		}

		internal XmlPortalSolbedexSpecificSettings FindSpecificSettings(string insuranceCompanyCode)
		{
			// Returns the first entry whose Code equals the given code by ordinal, case-sensitive
			// comparison, or null.
			return SpecificPortalSettings.Find(X => X.Code == insuranceCompanyCode);
		}

		[XmlIgnore]
		internal bool IsEmpty
		{
			// An empty list also counts as empty.
			get { return SpecificPortalSettings.TrueForAll(X => X.IsEmpty); }
		}

		internal void ClearEmptyNodes()
		{
			SpecificPortalSettings.ForEach(X => X.ClearEmptyNodes());
			// Entries are cleaned first, so blanks already turned into null count as empty here.
			SpecificPortalSettings.RemoveAll(X => X.IsEmpty);
		}
	}
}
