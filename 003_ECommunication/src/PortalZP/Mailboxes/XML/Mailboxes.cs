/*
 * Maps two kinds of XML reply onto classes read through XmlSerializer attributes: a single message
 * with root "zprava", and a mailbox list with root "schranky" holding "schranka" children. Each
 * root type has a static Create that takes the raw reply bytes, picks a text encoding from them,
 * falls back to code page 28592 when none is detected, and fills a new instance through
 * XmlPersistor. Typed values such as the date, the new flag and the submission id live in
 * XmlIgnore properties, while string shadow properties convert them to and from attribute text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using VALVIVEX.Tools.Helpers;

namespace ECommunication.PortalZP.Mailboxes.XML
{
    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "zprava")]
    public class XmlRespMessage
    {
        /// <summary>
        /// Has no setter, so XmlSerializer appends each "priloha" element to this existing list; a
        /// message without attachments ends up with an empty list, not null.
        /// </summary>
        private List<XmlRespAttachment> _attachments =
            new List<XmlRespAttachment>();

        [XmlAttribute("id")]
        public int Id { get; set; }

        [XmlIgnore]
        public DateTime Date { get; set; }
        [XmlAttribute("datum")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Serialized_Date
        {
            // Attribute text is a two-digit day, two-digit month and four-digit year separated by
            // dots, in the invariant culture. Any other shape makes ParseExact throw
            // FormatException, and the time of day is dropped on output.
            get { return Date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture); }
            set { Date = DateTime.ParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public bool IsNew { get; set; }
        [XmlAttribute("nova")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Serialized_IsNew
        {
            // Only ANO and NE round-trip. The setter upper-cases first, so lower-case forms are
            // accepted too. An empty value throws ArgumentNullException, and when the attribute is
            // absent the setter never runs and IsNew stays false.
            get { return (IsNew ? "ANO" : "NE"); }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");

                switch (value.ToUpper())
                {
                    case "ANO":
                        IsNew = true;
                        break;

                    case "NE":
                        IsNew = false;
                        break;

                    default:
                        throw new ArgumentException(string.Format("Invalid argument '{0}'", value));
                }
            }
        }

        [XmlAttribute("popis")]
        public string Text { get; set; }

        [XmlAttribute("poznamka")]
        public string Description { get; set; }

        [XmlIgnore]
        public int? SubmissionId { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("podani_id")]
        public string Serialized_SubmissionId
        {
            get
            {
                // Returning null makes XmlSerializer leave out the podani_id attribute. On read,
                // an empty value gives null and non-integer text makes int.Parse throw.
                return (this.SubmissionId == null ?
                    null : this.SubmissionId.Value.ToString(CultureInfo.InvariantCulture));
            }
            set
            {
                this.SubmissionId = String.IsNullOrEmpty(value) ?
                    (int?)null : int.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        [XmlElement("priloha")]
        public List<XmlRespAttachment> Attachments { get { return _attachments; } }

        /// <summary>
        /// Turns the raw bytes of a "zprava" reply into a populated message; null input throws
        /// before any decoding.
        /// </summary>
        public static XmlRespMessage Create(byte[] rawContent)
        {
            if (rawContent == null)
                throw new ArgumentNullException("rawContent");

            // TextHelper yields null when it cannot tell the encoding, and code page 28592 then
            // decodes the bytes.
            var encoding = TextHelper.DetectEncoding(rawContent);
            if (encoding == null)
                encoding = Encoding.GetEncoding(28592);

            var message = new XmlRespMessage();
            var persistor = new XmlPersistor<XmlRespMessage>(message);

            // The stream wraps the array read-only and is disposed as soon as the load finishes.
            using (var stream = new MemoryStream(rawContent, false))
            {
                persistor.LoadFromStream(stream, encoding);
            }

            return (message);
        }
    }

    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "schranka")]
    public class XmlRespMailbox
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("nazev")]
        public string Name { get; set; }

        [XmlAttribute("popis")]
        public string Description { get; set; }

        [XmlAttribute("celkem")]
        public int TotalCount { get; set; }

        [XmlAttribute("nove")]
        public int NewCount { get; set; }
    }

    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "schranky")]
    public class XmlRespMailboxes
    {
        /// <summary>
        /// Exposed through Items without a setter, so deserialization appends each "schranka" child
        /// here.
        /// </summary>
        private volatile List<XmlRespMailbox> _schranky =
            new List<XmlRespMailbox>();

        [XmlElement("schranka")]
        public List<XmlRespMailbox> Items { get { return (_schranky); } }

        /// <summary>
        /// Follows the same decoding path as XmlRespMessage.Create, for the "schranky" list reply.
        /// </summary>
        public static XmlRespMailboxes Create(byte[] rawContent)
        {
            if (rawContent == null)
                throw new ArgumentNullException("rawContent");

            var encoding = TextHelper.DetectEncoding(rawContent);
            if (encoding == null)
                encoding = Encoding.GetEncoding(28592);

            var mailboxes = new XmlRespMailboxes();
            var persistor = new XmlPersistor<XmlRespMailboxes>(mailboxes);

            using (var stream = new MemoryStream(rawContent, false))
            {
                persistor.LoadFromStream(stream, encoding);
            }

            return (mailboxes);
        }
    }
}
