/*
 * Holds five settings sections (common, ZP, SOLBEDEX, VZP, PVZP) as one COM-visible object that is
 * saved and loaded as a "Settings" XML document. Every save and load method builds a fresh
 * XmlPersistor over this instance and passes a UTF-8 encoding or code page. Through
 * IXmlSerializable, WriteXml writes each non-empty section, and ReadXml clears all five sections
 * and then hands each known child element to the matching section's own persistor. Two helpers
 * work across sections: one collects certificates that expire before a given time, and one moves
 * passwords to the Alcatraz service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using ECommunication.PortalZP;
using ECommunication.PVZP;
using ECommunication.VZP;
using ECommunication.SOLBEDEX;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication
{
	[ComVisible(true)]
	[Guid("525005A9-FDFD-46c4-A604-7D2096A9591B")]
	[ClassInterface(ClassInterfaceType.None)]
	[XmlRoot("Settings", Namespace = "", IsNullable = false)]
    // ReSharper disable InconsistentNaming
	public class PortalSettings : IPortalSettings, IXmlSerializable
    // ReSharper restore InconsistentNaming
	{
		/// <summary>
		/// The five section objects are created once and never reassigned, so the getters always
		/// return the same instances. ReadXml clears them in place instead of replacing them.
		/// </summary>
		private CommonSettings _commonSettings = new CommonSettings();
		private PortalZpSettings _portalZpSettings = new PortalZpSettings();
		private PortalSolbedexSettings _portalSolbedexSettings = new PortalSolbedexSettings();
		private PortalVzpSettings _portalVzpSettings = new PortalVzpSettings();
		private PortalPvzpSettings _portalPvzpSettings = new PortalPvzpSettings();

	    #region Properties

	    public CommonSettings CommonSettings
		{
			get { return _commonSettings; }
		}

		ICommonSettings IPortalSettings.CommonSettings
		{
			get { return CommonSettings; }
		}

		public PortalZpSettings PortalZpSettings
		{
			get { return _portalZpSettings; }
		}

		IPortalZpSettings IPortalSettings.PortalZpSettings
		{
			get { return PortalZpSettings; }
		}

		public PortalSolbedexSettings PortalSolbedexSettings
		{
			get { return _portalSolbedexSettings; }
		}

		IPortalSolbedexSettings IPortalSettings.PortalSolbedexSettings
		{
			get { return PortalSolbedexSettings; }
		}

		public PortalVzpSettings PortalVzpSettings
		{
			get { return _portalVzpSettings; }
		}

		IPortalVzpSettings IPortalSettings.PortalVzpSettings
		{
			get { return PortalVzpSettings; }
		}

		public PortalPvzpSettings PortalPvzpSettings
		{
			get { return _portalPvzpSettings; }
		}

		IPortalPvzpSettings IPortalSettings.PortalPvzpSettings
		{
			get { return PortalPvzpSettings; }
		}

		#endregion

		#region File I/O Methods

		public IXmlPersist GetPersistor()
		{
			// A new persistor is made on each call, so an option set on it, such as
			// OmitXmlDeclaration in ToXml, affects only that one operation.
			return new XmlPersistor<PortalSettings>(this);
		}

		public void SaveToFile(string filePath)
		{
			// The path is trimmed before the check, so a whitespace-only path like "   " is
			// rejected with the same ArgumentNullException as null.
			if (filePath == null || (filePath = filePath.Trim()) == String.Empty)
				throw new ArgumentNullException("filePath");

			// The file and COM stream overloads take a code page number, while the Stream
			// overloads take the Encoding object itself.
			GetPersistor().SaveToFile(filePath, Encoding.UTF8.CodePage);
		}

		public void SaveToComStream(IStream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			GetPersistor().SaveToComStream(stream, Encoding.UTF8.CodePage);
		}


		public void SaveToStream(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			GetPersistor().SaveToStream(stream, Encoding.UTF8);
		}

		public string ToXml()
		{
			IXmlPersist xmlPersist = GetPersistor();
			// The returned string starts directly with the root element because the XML
			// declaration is left out.
			xmlPersist.OmitXmlDeclaration = true;
			return xmlPersist.ToXml();
		}

		public void LoadFromFile(string filePath)
		{
			if (filePath == null || (filePath = filePath.Trim()) == String.Empty)
				throw new ArgumentNullException("filePath");

			GetPersistor().LoadFromFile(filePath, Encoding.UTF8);
		}

		public void LoadFromComStream(IStream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			GetPersistor().LoadFromComStream(stream, Encoding.UTF8.CodePage);
		}

		public void LoadFromStream(Stream stream)
		{
			if (stream == null)
                throw new ArgumentNullException("stream");

		    GetPersistor().LoadFromStream(stream, Encoding.UTF8);
		}

		public void FromXml(string xml)
		{
            // Whitespace-only XML is rejected, and the trimmed text is what gets parsed.
            if (xml == null || (xml = xml.Trim()) == string.Empty)
                throw new ArgumentNullException("xml");

            GetPersistor().FromXml(xml);
		}

	    #endregion

		#region IXmlSerializable Members

		System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
		{
			return (null);
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Empty sections are not written at all, so a default object produces only the root
			// element. On reading, a missing section simply stays cleared.
			if (!CommonSettings.IsEmpty)
				CommonSettings.GetPersistor().SaveToWriter(writer);
			if (!PortalZpSettings.IsEmpty)
				PortalZpSettings.GetPersistor().SaveToWriter(writer);
			if (!PortalSolbedexSettings.IsEmpty)
				PortalSolbedexSettings.GetPersistor().SaveToWriter(writer);
			if (!PortalVzpSettings.IsEmpty)
				PortalVzpSettings.GetPersistor().SaveToWriter(writer);
			if (!PortalPvzpSettings.IsEmpty)
				PortalPvzpSettings.GetPersistor().SaveToWriter(writer);
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// MoveToContent skips the declaration, whitespace and comments to reach the root,
			// which must be an element.
			XmlNodeType nodeType = reader.MoveToContent();
			if (nodeType != XmlNodeType.Element)
				throw new InvalidDataException(String.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

			// The empty flag and depth are captured first because ReadStartElement moves past the
			// root and changes both.
			bool isEmptyElement = reader.IsEmptyElement;
			int depth = reader.Depth;

			// Sections are cleared before reading so that a section absent from the XML does not
			// keep values from the previous state.
			CommonSettings.Clear();
			PortalZpSettings.Clear();
			PortalSolbedexSettings.Clear();
			PortalVzpSettings.Clear();
			PortalPvzpSettings.Clear();

			// Считываем корневой узел
			reader.ReadStartElement();

			// Проверяем, не указан ли пустой элемент типа "<Settings />"
			if (!isEmptyElement)
			{
				// The loop runs while the reader is below the root's depth. Read is not called
				// when the reader already sits on an element, which a section loader or Skip may
				// leave it on; otherwise that sibling would be passed over. Read returning false
				// ends the loop.
				while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.LocalName)
						{
							// Common
							case "Common":
								CommonSettings.GetPersistor().LoadFromReader(reader);
								break;

							case "PortalZP":
								PortalZpSettings.GetPersistor().LoadFromReader(reader);
								break;

							case "PortalSOLBEDEX":
								PortalSolbedexSettings.GetPersistor().LoadFromReader(reader);
								break;

							case "PortalVZP":
								PortalVzpSettings.GetPersistor().LoadFromReader(reader);
								break;

							case "PortalPVZP":
								PortalPvzpSettings.GetPersistor().LoadFromReader(reader);
								break;
							default:
								// An unknown element is skipped together with its whole subtree.
								reader.Skip();
								break;
						}
					}
				}

				// After the loop, the reader should be at the root's end tag. Consuming it leaves
				// the reader after Settings for the caller.
				nodeType = reader.MoveToContent();
				if (nodeType == XmlNodeType.EndElement)
					reader.ReadEndElement();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Certificates are collected if their NotAfter is strictly earlier than expirationTime.
		/// For example, with expirationTime at now plus 30 days, a certificate that ends in 10 days
		/// is returned, and one ending exactly at that moment is not. checkedCerts records each
		/// CertificateInfo already looked up, so ContainsKey skips the store lookup for one that
		/// compares equal.
		/// </summary>
		public Certificate[] GetExpiringCertificates(DateTime expirationTime)
		{
			List<Certificate> expiringCertificates = new List<Certificate>();
			Dictionary<CertificateInfo, CertificateInfo> checkedCerts = new Dictionary<CertificateInfo, CertificateInfo>();

		    // ZP signing certificates are considered only when ZP authentication is by
		    // certificate.
		    if (PortalZpSettings.AuthenticationType == PortalZPAuthenticationType.Certificate)
		    {
		        foreach (PortalZpSpecificSettings settings in PortalZpSettings.SpecificSettings)
		        {
		            if (settings.SigningCertificateInfo != null)
		            {
		                // The key is built from just the issuer and serial number of the
		                // configured certificate info.
		                var signingCertInfo = new CertificateInfo(settings.SigningCertificateInfo.Issuer, settings.SigningCertificateInfo.SerialNumber);
		                if (!checkedCerts.ContainsKey(signingCertInfo))
		                {
		                    var signingCert = CertificateHelper.FindCertificateInPersonalStore(signingCertInfo);
		                    // A certificate missing from the personal store is not reported, but
		                    // it is still marked as checked.
		                    if ((signingCert != null) && (signingCert.NotAfter < expirationTime))
		                        expiringCertificates.Add(signingCert);

		                    checkedCerts.Add(signingCertInfo, signingCertInfo);
		                }
		            }
		        }
		    }

			foreach (PortalVzpSpecificSettings settings in PortalVzpSettings.SpecificSettings)
			{
				// A VZP authentication certificate is looked at only when the alternative portal
				// is off. Signing certificates below are checked either way.
				if (!settings.UseAlternativePortal && (settings.AuthenticationCertificateInfo != null))
				{
					var authCertInfo = new CertificateInfo(settings.AuthenticationCertificateInfo.Issuer, settings.AuthenticationCertificateInfo.SerialNumber);
					if (!checkedCerts.ContainsKey(authCertInfo))
					{
						var authCert = CertificateHelper.FindCertificateInPersonalStore(authCertInfo);
						if ((authCert != null) && (authCert.NotAfter < expirationTime))
							expiringCertificates.Add(authCert);

						checkedCerts.Add(authCertInfo, authCertInfo);
					}
				}

				if (settings.SigningCertificateInfo != null)
				{
					var signingCertInfo = new CertificateInfo(settings.SigningCertificateInfo.Issuer, settings.SigningCertificateInfo.SerialNumber);
					if (!checkedCerts.ContainsKey(signingCertInfo))
					{
						var signingCert = CertificateHelper.FindCertificateInPersonalStore(signingCertInfo);
						if ((signingCert != null) && (signingCert.NotAfter < expirationTime))
							expiringCertificates.Add(signingCert);

						checkedCerts.Add(signingCertInfo, signingCertInfo);
					}
				}
			}

			// Сортируем по возрастанию срока действия
			expiringCertificates.Sort(delegate(Certificate A, Certificate B)
				{
					return (A.NotAfter.CompareTo(B.NotAfter));
				});

			return (expiringCertificates.ToArray());
		}

		public int MovePasswordsToAlcatraz()
		{
            // The service check runs before any section is touched, so nothing is moved when it
            // fails.
            if (ApplicationSettings.Instance.AlcatrazService == null)
                throw new InvalidOperationException("Alcatraz service is not initialized.");

            int movedPasswordsCount = 0;
			// Only the ZP, SOLBEDEX and PVZP sections are asked, and the result is the sum of
			// their moved-password counts.
			movedPasswordsCount += PortalZpSettings.MovePasswordsToAlcatraz();
			movedPasswordsCount += PortalSolbedexSettings.MovePasswordsToAlcatraz();
            movedPasswordsCount += PortalPvzpSettings.MovePasswordsToAlcatraz();

			return (movedPasswordsCount);
		}

		#endregion
	}
}
