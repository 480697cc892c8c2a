/*
 * Holds a record of nine optional fields and serializes it by hand through IXmlSerializable.
 * ReadXml clears every field first, then reads the current element's children in any order and
 * skips unknown ones. WriteXml emits only the fields that have a value, so an empty record
 * produces no child elements. IsEmpty tells whether nothing at all is set.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace ECommunication.EKontrol.AIS
{
    public class stavSmlouvyAIS : IXmlSerializable
    {
        public string odbornost { get; set; }
        public DateTime? datumOd { get; set; }
        public DateTime? datumDo { get; set; }
        public string nazevZZ { get; set; }
        public string nazevP { get; set; }
        public string ulice { get; set; }
        public string misto { get; set; }
        public string psc { get; set; }
        public string prijmeniJmeno { get; set; }
        /// <summary>
        /// True only when all nine fields are null or empty. Such an instance makes WriteXml write
        /// no child elements.
        /// </summary>
        internal bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(odbornost) && !datumOd.HasValue && !datumDo.HasValue &&
                    string.IsNullOrEmpty(nazevZZ) && string.IsNullOrEmpty(nazevP) && string.IsNullOrEmpty(ulice) &&
                    string.IsNullOrEmpty(misto) && string.IsNullOrEmpty(psc) && string.IsNullOrEmpty(prijmeniJmeno);
            }
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer; ReadXml and WriteXml alone define
        /// the XML shape.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // Skips whitespace, comments and processing instructions, so the check sees the
            // wrapper element itself.
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
            {
                throw new InvalidDataException(String.Format("Invalid start node type '{0}', name '{1}'.",
                    nodeType,
                    reader.LocalName));
            }

            // Both values are captured before ReadStartElement moves the reader off the wrapper.
            // The depth limits the loop to the wrapper's descendants.
            bool isEmptyElement = reader.IsEmptyElement;
            int depth = reader.Depth;
            // Clears earlier values, so a field missing from this element reads back as null
            // instead of keeping data from a previous read.
            odbornost = null;
            datumOd = null;
            datumDo = null;
            nazevZZ = null;
            nazevP = null;
            ulice = null;
            misto = null;
            psc = null;
            prijmeniJmeno = null;
            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // The ReadElementContentAs calls leave the reader on the next node, which may
                // already be a sibling element. Checking NodeType first avoids a Read that would
                // step past it. The loop ends when the reader climbs back to the wrapper's depth,
                // at its end tag.
                while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType != XmlNodeType.Element) continue;

                    switch (reader.LocalName)
                    {
                        case "odbornost":
                            odbornost = reader.ReadElementContentAsString();
                            break;

                        case "datumOd":
                            // Text the reader cannot parse as a date/time throws and aborts the
                            // whole read. A repeated element overwrites the earlier value.
                            datumOd = reader.ReadElementContentAsDateTime();
                            break;

                        case "datumDo":
                            datumDo = reader.ReadElementContentAsDateTime();
                            break;

                        case "nazevZZ":
                            nazevZZ = reader.ReadElementContentAsString();
                            break;

                        case "nazevP":
                            nazevP = reader.ReadElementContentAsString();
                            break;

                        case "ulice":
                            ulice = reader.ReadElementContentAsString();
                            break;

                        case "misto":
                            misto = reader.ReadElementContentAsString();
                            break;

                        case "psc":
                            psc = reader.ReadElementContentAsString();
                            break;

                        case "prijmeniJmeno":
                            prijmeniJmeno = reader.ReadElementContentAsString();
                            break;

                        default:
                            // Consumes the whole unknown subtree and leaves the reader on the node
                            // after it.
                            reader.Skip();
                            break;
                    }
                }
                // Consumes the wrapper's end tag, so the caller continues after this element.
                nodeType = reader.MoveToContent();
                if (nodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes no wrapper element, because the calling serializer supplies it.
            if (writer == null) throw new ArgumentNullException("writer");

            // Empty strings are treated like null and omitted, so a field holding an empty string
            // reads back as null.
            if (!String.IsNullOrEmpty(odbornost)) writer.WriteElementString("odbornost", odbornost);
            // Dates are written without a time part, so any time of day is lost on a round trip
            // through ReadXml.
            if (datumOd.HasValue) writer.WriteElementString("datumOd", XmlConvert.ToString(datumOd.Value, "yyyy-MM-dd"));
            if (datumDo.HasValue) writer.WriteElementString("datumDo", XmlConvert.ToString(datumDo.Value, "yyyy-MM-dd"));
            if (!String.IsNullOrEmpty(nazevZZ)) writer.WriteElementString("nazevZZ", nazevZZ);
            if (!String.IsNullOrEmpty(nazevP)) writer.WriteElementString("nazevP", nazevP);
            if (!String.IsNullOrEmpty(ulice)) writer.WriteElementString("ulice", ulice);
            if (!String.IsNullOrEmpty(misto)) writer.WriteElementString("misto", misto);
            if (!String.IsNullOrEmpty(psc)) writer.WriteElementString("psc", psc);
            if (!String.IsNullOrEmpty(prijmeniJmeno)) writer.WriteElementString("prijmeniJmeno", prijmeniJmeno);
        }
    }
}
