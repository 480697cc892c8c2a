/*
 * Serializable TrustedHttpsCertificate element with a single Digest attribute; the parent settings
 * treat it as absent when the digest is null or empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using System.Text;
using VALVIVEX.Tools.Exceptions;

using StringBuilder = System.Text.StringBuilder;

namespace ECommunication.SOLBEDEX.SettingsXML
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated class - should have high coupling")]
	[XmlRoot("TrustedHttpsCertificate", Namespace="", IsNullable=false)]
	[Serializable]
	public class XmlTrustedHttpsCertificate
	{
		[XmlAttribute]
	    public string Digest
		{ get; set; }

		[XmlIgnore]
		internal bool IsEmpty
		{
			get { return string.IsNullOrEmpty(Digest); }
		}

		/// <summary>
		/// It has no child nodes, so there is nothing to clean.
		/// </summary>
		internal void ClearEmptyNodes()
		{
		}
	}
}
