/*
 * Holds the AIS record of a registration for one specialty and converts it to and from XML for
 * XmlSerializer through IXmlSerializable. ReadXml walks the children of the wrapper element by
 * name, takes the specialty code from the kod child of a nested odbornost element, and parses the
 * three dates as XML date-times. WriteXml emits only populated properties, in a fixed order, with
 * dates as yyyy-MM-dd. Comparer checks these values against the B2B registration item, and a
 * property left null is generally not compared.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.EKontrol.AIS
{
	public class registracePZSAIS : IXmlSerializable
	{
		public string ICZ { get; set; }
		public string ICP { get; set; }
		public string nazevICP { get; set; }
		public string nazevSZZ { get; set; }
		public string odbornost_kod { get; set; }
		public DateTime? datumRegistrace { get; set; }
		public DateTime? datumZahajeni { get; set; }
		public DateTime? datumUkonceni { get; set; }

		/// <summary>
		/// True only when all five strings are null or empty and all three dates are unset.
		/// </summary>
		internal bool IsEmpty => string.IsNullOrEmpty(ICZ) && string.IsNullOrEmpty(ICP) && string.IsNullOrEmpty(nazevICP) && string.IsNullOrEmpty(nazevSZZ) && string.IsNullOrEmpty(odbornost_kod)
			&& datumRegistrace == null && datumZahajeni == null && datumUkonceni == null;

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

			// This must be read before ReadStartElement moves past the start tag, because a
			// self-closing element leaves no end tag to read later.
			var isEmpty = reader.IsEmptyElement; // (1)
			// Children are deeper than this, so the loop stops when the reader returns to the
			// wrapper's level.
			var depth = reader.Depth;

			// Defaultni hodnoty
			ICZ = null;
			ICP = null;
			nazevSZZ = null;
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
					// The switch handles only element nodes. Each branch moves the reader past its
					// element, so Read in the loop condition is reached only for text, whitespace
					// or end tags.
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
							case "nazevICP":
								nazevICP = reader.ReadElementContentAsString();
								break;
							case "nazevSZZ":
								nazevSZZ = reader.ReadElementContentAsString();
								break;
							case "odbornost":
								// A self-closing odbornost is skipped. If kod is missing,
								// ReadToDescendant leaves the reader on the odbornost end tag, and
								// the loop consumes it.
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else if (reader.ReadToDescendant("kod"))
								{
									odbornost_kod = reader.ReadElementContentAsString();
								}
								break;
							case "datumRegistrace":
								datumRegistrace = reader.ReadElementContentAsDateTime();
								break;
							case "datumZahajeni":
								datumZahajeni = reader.ReadElementContentAsDateTime();
								break;
							case "datumUkonceni":
								// ReadElementContentAsDateTime throws when the text is not a valid
								// XML date-time, which ends the whole read.
								datumUkonceni = reader.ReadElementContentAsDateTime();
								break;
							// Unknown elements and their subtrees are skipped.
							default:
								reader.Skip();
								break;
						}
					}
				}

				// Cteni end elementu
				nodeType = reader.MoveToContent();
				// A self-closing wrapper was already consumed by ReadStartElement, so this runs
				// only for elements with content.
				if (nodeType == XmlNodeType.EndElement)
				{
					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// The caller writes the enclosing element. The nested odbornost/kod shape matches what
		/// ReadXml expects.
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

			if (!string.IsNullOrEmpty(nazevICP))
			{
				writer.WriteElementString("nazevICP", nazevICP);
			}

			if (!string.IsNullOrEmpty(nazevSZZ))
			{
				writer.WriteElementString("nazevSZZ", nazevSZZ);
			}

			if (!string.IsNullOrEmpty(odbornost_kod))
			{
				writer.WriteStartElement("odbornost");
				writer.WriteElementString("kod", odbornost_kod);
				writer.WriteEndElement();
			}

			if (datumRegistrace != null)
			{
				writer.WriteElementString("datumRegistrace", XmlConvert.ToString(datumRegistrace.Value, "yyyy-MM-dd"));
			}

			if (datumZahajeni != null)
			{
				writer.WriteElementString("datumZahajeni", XmlConvert.ToString(datumZahajeni.Value, "yyyy-MM-dd"));
			}

			// All three dates are written as yyyy-MM-dd, which drops the time of day.
			if (datumUkonceni != null)
			{
				writer.WriteElementString("datumUkonceni", XmlConvert.ToString(datumUkonceni.Value, "yyyy-MM-dd"));
			}
		}

		#endregion
	}
}
