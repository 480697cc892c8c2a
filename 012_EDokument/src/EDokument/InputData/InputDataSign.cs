/*
 * Holds the signing input as an XmlInputData object and exposes it as an XML string. The getter
 * serializes to UTF-8 without a byte order mark. The setter parses the string and replaces the
 * object with any InputData element it finds, keeping the current data if there is none.
 */
using System.IO;
using System.Text;
using System.Xml;
using EDokument.Tools.XML;

namespace EDokument.InputData
{
    /// <summary>
    /// Vstupní data podpisu předaná hostitelem (InputDataXML, InputData).
    /// </summary>
    class InputDataSign
    {
        internal XmlInputData xmlInputData = new XmlInputData();

        internal string InputData
        {
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // UTF8Encoding(false) keeps a byte order mark out of the bytes, so the decoded
                    // string does not start with one.
                    XmlHelper.XmlSerializeObjectToStream(xmlInputData, stream, false, new UTF8Encoding(false));
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            set
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(value)))
                {
                    InputDataReader(reader);
                }
            }
        }

        /// <summary>
        /// Načte element InputData; bez něj zůstanou dosavadní data.
        /// </summary>
        internal void InputDataReader(XmlReader reader)
        {
            // Reads through the whole input; if several InputData elements occur, the last one
            // wins.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "InputData")
                {
                    xmlInputData = XmlHelper.XmlDeserializeObjectFromReader<XmlInputData>(reader.ReadSubtree());
                }
            }
        }
    }
}
