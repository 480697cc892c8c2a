/*
 * Reads and writes a container XML element that holds up to four optional child sections, and
 * hands each section to its own type's ReadXml or WriteXml. ReadXml walks the children by local
 * name, builds a new section object for each element it recognises and skips the rest. WriteXml
 * writes only sections that are non-null and non-empty, in a fixed order, and wraps each in its
 * element so the section types write only their content. IsEmpty is true exactly when WriteXml
 * would write no child element.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.EKontrol.AIS
{
    public class aisDataType : IXmlSerializable
    {
        public kapitaceAIS kapitace { get; set; }
        public stavPojisteniAIS stavPojisteni { get; set; }
        public stavSmlouvyAIS stavSmlouvy { get; set; }
        public registracePZSAIS registracePZS { get; set; }

        /// <summary>
        /// True only when each of the four sections is null or reports IsEmpty itself; WriteXml
        /// then emits nothing inside the container.
        /// </summary>
        internal Boolean IsEmpty
        {
            get
            {
                return (kapitace == null || kapitace.IsEmpty) && (stavPojisteni == null || stavPojisteni.IsEmpty) && 
                    (stavSmlouvy == null || stavSmlouvy.IsEmpty) && (registracePZS == null || registracePZS.IsEmpty);
            }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the usual choice for a custom IXmlSerializable; serialization goes
        /// through ReadXml and WriteXml alone.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // MoveToContent skips whitespace, comments and processing instructions to reach the
            // container's start tag, and any node type other than an element is rejected.
            XmlNodeType nt = reader.MoveToContent();
            if (nt != XmlNodeType.Element)
                throw new System.IO.InvalidDataException(String.Format("Invalid start node type '{0}', name '{1}'.", nt, reader.LocalName));
            // Both values must be captured before ReadStartElement moves past the start tag:
            // isEmpty detects a self-closing container, and depth lets the child loop stop when
            // the reader comes back to the container's own level.
            bool isEmpty = reader.IsEmptyElement;
            Int32 depth = reader.Depth;
            this.kapitace = null;
            this.stavPojisteni = null;
            this.stavSmlouvy = null;

            
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // If the reader already sits on an element, as it does after a child's ReadXml or
                // Skip has moved to the next sibling, that element is handled without calling
                // Read; otherwise Read advances. The loop ends when Depth drops back to the
                // container's depth at its end tag, or when Read returns false at the end of
                // input.
                while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Each recognised child gets a new section object whose ReadXml consumes
                        // that element; if an element name appears twice, the later one replaces
                        // the earlier.
                        switch (reader.LocalName)
                        {
                            case "kapitace":
                                {
                                    var obj = new kapitaceAIS();
                                    obj.ReadXml(reader);
                                    this.kapitace = obj;
                                    break;
                                }
                            case "stavPojisteni":
                                {
                                    var obj = new stavPojisteniAIS();
                                    obj.ReadXml(reader);
                                    this.stavPojisteni = obj;
                                    break;
                                }
                            case "stavSmlouvy":
                                {
                                    var obj = new stavSmlouvyAIS();
                                    obj.ReadXml(reader);
                                    this.stavSmlouvy = obj;
                                    break;
                                }
                            case "registracePZS":
                                {
                                    var obj = new registracePZSAIS();
                                    obj.ReadXml(reader);
                                    this.registracePZS = obj;
                                    break;
                                }
                            default:
                                // Skip consumes an unknown element together with its whole subtree
                                // and leaves the reader on the following node.
                                reader.Skip();
                                break;
                        }
                    }
                }

                nt = reader.MoveToContent();
                // ReadEndElement is called only if the reader is on an end tag, and it consumes
                // the container's closing tag so the caller resumes after the container.
                if (nt == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // The element names written here must match the case labels in ReadXml for a value to
            // survive a write and read back.
            if (this.kapitace != null && !this.kapitace.IsEmpty)
            {
                writer.WriteStartElement("kapitace");
                this.kapitace.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.stavPojisteni != null && !this.stavPojisteni.IsEmpty)
            {
                writer.WriteStartElement("stavPojisteni");
                this.stavPojisteni.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.stavSmlouvy != null && !this.stavSmlouvy.IsEmpty)
            {
                writer.WriteStartElement("stavSmlouvy");
                this.stavSmlouvy.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.registracePZS != null && !this.registracePZS.IsEmpty)
            {
                writer.WriteStartElement("registracePZS");
                this.registracePZS.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
