/*
 * Holds the AIS insurance status as three strings and converts it to and from XML for
 * XmlSerializer through IXmlSerializable. ReadXml clears all three properties, then fills each one
 * from the child element of the same name. WriteXml writes back only the non-empty ones, so null
 * and empty values are not distinguished after a round trip.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.EKontrol.AIS
{
	public class stavPojisteniAIS : IXmlSerializable
	{
		public string kodPojistovny { get; set; }
		public string pojisteniKod { get; set; }
		public string stav { get; set; }

		internal bool IsEmpty => string.IsNullOrEmpty(kodPojistovny) && string.IsNullOrEmpty(pojisteniKod) && string.IsNullOrEmpty(stav);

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

			// This is needed after ReadStartElement, because a self-closing element has no end tag
			// to consume.
			var isEmpty = reader.IsEmptyElement; // (1)
			var depth = reader.Depth;

			// Defaultni hodnoty
			kodPojistovny = null;
			pojisteniKod = null;
			stav = null;

			// Krok uvnitr elementu
			reader.ReadStartElement();

			if (!isEmpty)
			{
				//Cteni elementu
				while (reader.Depth > depth &&
					  (reader.NodeType == XmlNodeType.Element || reader.Read()))
				{
					// Read in the loop condition runs only on non-element nodes, because each
					// branch moves the reader past the element it reads.
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.LocalName)
						{
							case "kodPojistovny":
								kodPojistovny = reader.ReadElementContentAsString();
								break;
							case "pojisteniKod":
								pojisteniKod = reader.ReadElementContentAsString();
								break;
							case "stav":
								stav = reader.ReadElementContentAsString();
								break;
							// Unknown elements are skipped together with their children.
							default:
								reader.Skip();
								break;
						}
					}
				}

				// Cteni end elementu
				nodeType = reader.MoveToContent();
				// Consumes the wrapper's end tag so that the caller's reader sits just after this
				// element.
				if (nodeType == XmlNodeType.EndElement)
				{
					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// Only the children are written, because the serializer writes the enclosing element.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer));
			}

			if (!string.IsNullOrEmpty(kodPojistovny))
			{
				writer.WriteElementString("kodPojistovny", kodPojistovny);
			}

			if (!string.IsNullOrEmpty(pojisteniKod))
			{
				writer.WriteElementString("pojisteniKod", pojisteniKod);
			}

			if (!string.IsNullOrEmpty(stav))
			{
				writer.WriteElementString("stav", stav);
			}
		}

		#endregion
	}
}
