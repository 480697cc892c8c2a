/*
 * COM-visible settings root for per-insurer specific settings. GetOrCreateSpecificPortalSettings
 * and the SpecificSettings collection give access to the entries for each insurer code. Saving and
 * loading are symmetric across files, COM streams, .NET streams and XML strings.
 */
using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.XML;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ECommunication.VZP
{
	[Guid("032F936E-9932-44F3-9C2C-E78365C0D9AA")]
	[ComVisible(true)]
	public interface IPortalVzpSettings
	{
		IPortalVzpSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode);

		IPortalVzpSpecificSettingsCollection SpecificSettings { get; }

		IXmlPersist GetPersistor();

		void SaveToFile(string filePath);
		void SaveToComStream(IStream stream);
		void SaveToStream(Stream stream);
		string ToXml();

		void LoadFromFile(string filePath);
		void LoadFromComStream(IStream stream);
		void LoadFromStream(Stream stream);
		void FromXml(string xml);
	}
}
