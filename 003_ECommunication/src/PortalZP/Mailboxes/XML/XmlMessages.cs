/*
 * Defines XmlSerializer contracts for the portal's message exchange. Requests ask for one message
 * or for a mailbox's message headers, and responses carry header lists, attachment names per
 * message and full attachments with inline text content. Booleans and dates are kept as typed
 * properties hidden from the serializer, while string shadow properties convert them to and from
 * the wire text. XmlRespMessageHeaders.Create turns raw response bytes into a filled object, using
 * the same encoding detection and fallback as PortalMessage.
 */
namespace ECommunication.PortalZP.Mailboxes.XML
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;
  using System.IO;
  using System.Text;
  using System.Xml.Serialization;
  using VALVIVEX.Tools.Helpers;

  #region Requests

  [Serializable]
  [XmlRoot("zprava", Namespace = "", IsNullable = false)]
  public class XmlReqMessage
  {
    /// <summary>
    /// XmlSerializer needs this parameterless constructor.
    /// </summary>
    public XmlReqMessage()
    {
    }

    public XmlReqMessage(int id)
    {
      Id = id;
    }

    [XmlAttribute("id")]
    public int Id { get; set; }
  }

  [Serializable]
  [XmlRoot("zpravy", Namespace = "", IsNullable = false)]
  public class XmlReqMessageHeaders
  {
    public XmlReqMessageHeaders()
    {
    }

    public XmlReqMessageHeaders(string mailboxId, bool newOnly)
    {
      MailboxId = mailboxId;
      NewOnly = newOnly;
    }

    [XmlAttribute("schranka_id")]
    public string MailboxId { get; set; }

    [XmlIgnore]
    public bool NewOnly { get; set; }

    [XmlAttribute("pouze_nove")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string Serialized_NewOnly
    {
      get { return NewOnly ? "ANO" : "NE"; }
      set {
        // Accepts ANO or NE in any letter case through ToUpper. Null or empty throws
        // ArgumentNullException and any other text throws ArgumentException, so a bad attribute
        // stops deserialization.
        if (string.IsNullOrEmpty(value))
          throw new ArgumentNullException("value");
        switch (value.ToUpper())
        {
          case "ANO": NewOnly = true; break;
          case "NE": NewOnly = false; break;
          default: throw new ArgumentException(string.Format("Invalid argument '{0}'", value));
        }
      }
    }
  }

  #endregion

  #region Responses

  [Serializable]
  [XmlRoot("zpravy", Namespace = "", IsNullable = false)]
  public class XmlRespMessageHeaders
  {
    /// <summary>
    /// Created up front because Messages has no setter; XmlSerializer adds each parsed item to this
    /// existing list.
    /// </summary>
    private List<XmlRespMessageHeader> _messages = new List<XmlRespMessageHeader>();

    [XmlAttribute("schranka_id")]
    public string MailboxId { get; set; }

    [XmlIgnore]
    public bool NewOnly { get; set; }

    [XmlAttribute("pouze_nove")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string Serialized_NewOnly
    {
      get { return NewOnly ? "ANO" : "NE"; }
      set {
        if (string.IsNullOrEmpty(value))
          throw new ArgumentNullException("value");
        switch (value.ToUpper())
        {
          case "ANO": NewOnly = true; break;
          case "NE": NewOnly = false; break;
          default: throw new ArgumentException(string.Format("Invalid argument '{0}'", value));
        }
      }
    }

    /// <summary>
    /// Each zprava child element maps to one item directly, with no wrapping element.
    /// </summary>
    [XmlElement("zprava")]
    public List<XmlRespMessageHeader> Messages
    {
      get { return _messages; }
    }

    public static XmlRespMessageHeaders Create(byte[] rawContent)
    {
      if (rawContent == null)
        throw new ArgumentNullException("rawContent");

      // Detection and fallback match PortalMessage, so header lists and full messages from the
      // same source decode the same way.
      var encoding = TextHelper.DetectEncoding(rawContent);
      if (encoding == null)
        encoding = Encoding.GetEncoding(28592);

      var mbHeaders = new XmlRespMessageHeaders();
      var persistor = new XmlPersistor<XmlRespMessageHeaders>(mbHeaders);
      // Deserialization fills mbHeaders in place, and that same instance is returned.
      using (var stream = new MemoryStream(rawContent, writable: false))
        persistor.LoadFromStream(stream, encoding);
      return mbHeaders;
    }
  }

  [Serializable]
  [XmlRoot("zprava", Namespace = "", IsNullable = false)]
  public class XmlRespMessageHeader
  {
    private List<XmlRespAttachmentHeader> _attachments = new List<XmlRespAttachmentHeader>();

    [XmlAttribute("id")]
    public int Id { get; set; }

    [XmlIgnore]
    public DateTime Date { get; set; }
    [XmlAttribute("datum")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string Serialized_Date
    {
      // Writes only the date, as two-digit day, two-digit month and four-digit year separated by
      // dots; any time of day is dropped.
      get { return Date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture); }
      // ParseExact throws FormatException on any other shape, such as a single-digit day or an
      // added time.
      set { Date = DateTime.ParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture); }
    }

    [XmlIgnore]
    public bool IsNew { get; set; }
    [XmlAttribute("nova")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string Serialized_IsNew
    {
      get { return IsNew ? "ANO" : "NE"; }
      set {
        if (string.IsNullOrEmpty(value))
          throw new ArgumentNullException("value");
        switch (value.ToUpper())
        {
          case "ANO": IsNew = true; break;
          case "NE": IsNew = false; break;
          default: throw new ArgumentException(string.Format("Invalid argument '{0}'", value));
        }
      }
    }

    [XmlElement("priloha")]
    public List<XmlRespAttachmentHeader> Attachments
    {
      get { return _attachments; }
    }
  }

  [Serializable]
  [XmlRoot("priloha", Namespace = "", IsNullable = false)]
  public class XmlRespAttachmentHeader
  {
    [XmlAttribute("jmeno")]
    public string Name { get; set; }
  }

  [Serializable]
  [XmlRoot("priloha", Namespace = "", IsNullable = false)]
  public class XmlRespAttachment
  {
    [XmlAttribute("jmeno")]
    public string Name { get; set; }

    [XmlAttribute("typ")]
    public FileFormat Type { get; set; }

    /// <summary>
    /// The element text becomes RawContent unchanged; PortalMessageAttachment turns it into bytes
    /// using Type.
    /// </summary>
    [XmlText]
    public string RawContent { get; set; }
  }

  #endregion
}
