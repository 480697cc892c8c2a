using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;

namespace VALVIVEX.Tools.XML
{
	/// <summary>
	/// Ukladani a nacitani objektu do/z XML (soubor, proud, COM proud, retezec, XmlReader/XmlWriter).
	/// </summary>
	public interface IXmlPersist
	{
		/// <summary>Retezec z ToXml se zapise bez XML deklarace.</summary>
		bool OmitXmlDeclaration { get; set; }

		string ToXml();

		void FromXml(string xml);

		void SaveToWriter(XmlWriter writer);

		void LoadFromReader(XmlReader reader);

		void SaveToFile(string filePath, int codePage);

		void LoadFromFile(string filePath, Encoding encoding);

		void SaveToStream(Stream stream, Encoding encoding);

		void LoadFromStream(Stream stream, Encoding encoding);

		void SaveToComStream(IStream stream, int codePage);

		void LoadFromComStream(IStream stream, int codePage);
	}
}
