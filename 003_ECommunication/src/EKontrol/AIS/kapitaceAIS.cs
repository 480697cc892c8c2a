/*
 * Holds the AIS capitation record and converts it to and from XML through IXmlSerializable, so
 * XmlSerializer can handle it. The insurer and specialty are flat code strings here, but in XML
 * they are nested elements with a kod child. ReadXml clears every property before reading, so an
 * element absent from the input leaves null, and Comparer does not check that field. WriteXml
 * emits only populated properties.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.EKontrol.AIS
{
	public class kapitaceAIS : IXmlSerializable
	{
		public string ICZ { get; set; }
		public string ICP { get; set; }
		public string nazevSZZ { get; set; }
		public string zdravotniPojistovna_kod { get; set; }
		public string odbornost_kod { get; set; }
		public DateTime? datumRegistrace { get; set; }

		/// <summary>
		/// True only when every string is null or empty and the date is unset.
		/// </summary>
		internal bool IsEmpty => string.IsNullOrEmpty(ICZ) && string.IsNullOrEmpty(ICP) && string.IsNullOrEmpty(nazevSZZ) && string.IsNullOrEmpty(zdravotniPojistovna_kod) && string.IsNullOrEmpty(odbornost_kod) && datumRegistrace == null;

		#region IXmlSerializable Members

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			// Prejdeme na prvni element.
			var nodeType = reader.MoveToContent();
			if (nodeType != XmlNodeType.Element)
			{
				throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.",
															 nodeType, reader.LocalName));
			}

			// This must be read before ReadStartElement moves past the start tag. A self-closing
			// element has no end tag, so trying to read one would fail.
			var isEmpty = reader.IsEmptyElement; // (1)
			// Children sit deeper than this, so the loop ends once the reader is back at the
			// element's own end tag.
			var depth = reader.Depth;

			// Defaultni hodnoty
			ICZ = null;
			ICP = null;
			nazevSZZ = null;
			zdravotniPojistovna_kod = null;
			odbornost_kod = null;
			datumRegistrace = null;

			// Krok uvnitr elementu
			reader.ReadStartElement();

			if (!isEmpty)
			{
				// Cteni elementu
				while (reader.Depth > depth &&
					  (reader.NodeType == XmlNodeType.Element || reader.Read()))
				{
					// Read is called only when the reader is not on an element, because
					// ReadElementContentAs* and Skip already move past the element they consume.
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.LocalName)
						{
							case "ICZ":
								ICZ = reader.ReadElementContentAsString();
								break;
							case "ICP":
								ICP = reader.ReadElementContentAsString();
								break;
							case "nazevSZZ":
								nazevSZZ = reader.ReadElementContentAsString();
								break;
							case "datumRegistrace":
								datumRegistrace = reader.ReadElementContentAsDateTime();
								break;
							case "zdravotniPojistovna":
								// A self-closing wrapper is skipped. Otherwise ReadToDescendant
								// moves to kod. When kod is absent, the reader is left on the
								// wrapper's end tag, which the loop reads past.
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else if (reader.ReadToDescendant("kod"))
								{
									zdravotniPojistovna_kod = reader.ReadElementContentAsString();
								}
								break;
							case "odbornost":
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else if (reader.ReadToDescendant("kod"))
								{
									odbornost_kod = reader.ReadElementContentAsString();
								}
								break;
							// Unknown elements are skipped whole, including their children.
							default:
								reader.Skip();
								break;
						}
					}
				}

				// Cteni end elementu
				nodeType = reader.MoveToContent();
				// Only a non-empty element has an end tag left to consume.
				if (nodeType == XmlNodeType.EndElement)
				{
					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// The enclosing element is written by the caller, so this writes only the children.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer));
			}

			if (!string.IsNullOrEmpty(ICZ))
			{
				writer.WriteElementString("ICZ", ICZ);
			}

			if (!string.IsNullOrEmpty(ICP))
			{
				writer.WriteElementString("ICP", ICP);
			}

			if (!string.IsNullOrEmpty(nazevSZZ))
			{
				writer.WriteElementString("nazevSZZ", nazevSZZ);
			}

			if (!string.IsNullOrEmpty(zdravotniPojistovna_kod))
			{
				writer.WriteStartElement("zdravotniPojistovna");
				writer.WriteElementString("kod", zdravotniPojistovna_kod);
				writer.WriteEndElement();
			}

			if (!string.IsNullOrEmpty(odbornost_kod))
			{
				writer.WriteStartElement("odbornost");
				writer.WriteElementString("kod", odbornost_kod);
				writer.WriteEndElement();
			}

			if (datumRegistrace != null)
			{
				// Only the date part is written, and any time of day is dropped.
				writer.WriteElementString("datumRegistrace", XmlConvert.ToString(datumRegistrace.Value, "yyyy-MM-dd"));
			}
		}

		#endregion
	}
}
