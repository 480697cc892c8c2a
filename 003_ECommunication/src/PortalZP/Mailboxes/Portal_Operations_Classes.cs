/*
 * Wraps parsed portal XML responses in read-only objects. Each mailbox, message header and message
 * is tagged with the caller's health insurance company code, and headers and messages also carry
 * the mailbox id. The mailbox and header wrappers mostly pass reads through to the XML object they
 * hold, so they show any later change to it. A full message is built from raw bytes: the encoding
 * is detected and the XML is parsed. Each attachment is then decoded with that same encoding and
 * kept in a collection that rejects changes.
 */
namespace ECommunication.PortalZP.Mailboxes
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Diagnostics;
  using System.Linq;
  using System.Text;
  using System.IO;
  using ECommunication.PortalZP.Mailboxes.XML;
  using VALVIVEX.Tools.Helpers;

  [DebuggerDisplay("ZP {HicCode}, {Id} - {Name}")]
  internal class PortalMailbox
  {
    /// <summary>
    /// Every property except HicCode reads from this object, so values follow the XmlRespMailbox
    /// instance passed in.
    /// </summary>
    private XmlRespMailbox _xmlMailbox;

    public PortalMailbox(string hicCode, XmlRespMailbox xmlMailbox)
    {
      // An empty code is rejected the same way as null, both with ArgumentNullException.
      if (string.IsNullOrEmpty(hicCode))
        throw new ArgumentNullException("hicCode");
      if (xmlMailbox == null)
        throw new ArgumentNullException("xmlMailbox");

      HicCode = hicCode;
      _xmlMailbox = xmlMailbox;
    }

    public string HicCode { get; private set; }

    public string Id
    {
      get { return _xmlMailbox.Id; }
    }

    public string Name
    {
      get { return _xmlMailbox.Name; }
    }

    public string Description
    {
      get { return _xmlMailbox.Description; }
    }

    public int TotalCount
    {
      get { return _xmlMailbox.TotalCount; }
    }

    public int NewCount
    {
      get { return _xmlMailbox.NewCount; }
    }
  }

  internal class PortalMessageHeader
  {
    private XmlRespMessageHeader _xmlMessageHeader;

    public PortalMessageHeader(string hicCode, string mailboxId, XmlRespMessageHeader xmlMessageHeader)
    {
      if (string.IsNullOrEmpty(hicCode))
        throw new ArgumentNullException("hicCode");
      if (string.IsNullOrEmpty(mailboxId))
        throw new ArgumentNullException("mailboxId");
      if (xmlMessageHeader == null)
        throw new ArgumentNullException("xmlMessageHeader");

      HicCode = hicCode;
      MailboxId = mailboxId;
      _xmlMessageHeader = xmlMessageHeader;
    }

    public string HicCode { get; private set; }

    public string MailboxId { get; private set; }

    public int Id
    {
      get { return _xmlMessageHeader.Id; }
    }

    public DateTime Date
    {
      get { return _xmlMessageHeader.Date; }
    }

    public bool IsNew
    {
      get { return _xmlMessageHeader.IsNew; }
    }

    public bool HasAttachments
    {
      // True when the XML header lists at least one priloha element; an empty list gives false.
      get { return _xmlMessageHeader.Attachments.Count > 0; }
    }

    public string[] AttachmentNames
    {
      // Maps each attachment header to its name in list order; a new array is built on every read,
      // so changing it does not affect the header.
      get { return _xmlMessageHeader.Attachments.ConvertAll(a => a.Name).ToArray(); }
    }
  }

  internal class PortalMessage
  {
    private XmlRespMessage _innerMessage;

    /// <summary>
    ///   Initializes a new instance of the PortalMessage class.
    /// </summary>
    /// <param name="hicCode">
    ///   The health insurance company code.
    /// </param>
    /// <param name="mailboxId">
    ///   Id of the mailbox where the message is located.
    /// </param>
    /// <param name="rawContent">
    ///   The raw XML content of the message.
    /// </param>
    public PortalMessage(string hicCode, string mailboxId, byte[] rawContent)
    {
      if (string.IsNullOrEmpty(hicCode))
        throw new ArgumentNullException("hicCode");
      if (string.IsNullOrEmpty(mailboxId))
        throw new ArgumentNullException("mailboxId");
      if (rawContent == null)
        throw new ArgumentNullException("rawContent");

      // Detects the text encoding from the raw bytes and falls back to a fixed code-page encoding
      // when detection yields null; the same encoding is later handed to every attachment.
      var encoding = TextHelper.DetectEncoding(rawContent);
      if (encoding == null)
        encoding = Encoding.GetEncoding(28592);

      var xmlMessage = new XmlRespMessage();
      // The persistor fills the pre-created xmlMessage in place, so xmlMessage holds the parsed
      // data once LoadFromStream returns; the stream is read-only and disposed right after.
      var persistor = new XmlPersistor<XmlRespMessage>(xmlMessage);
      using (var stream = new MemoryStream(rawContent, false))
        persistor.LoadFromStream(stream, encoding);
      var attachmentList = new AttachmentList();
      // Each attachment's content is decoded here, during construction, so if decoding throws, the
      // constructor throws.
      foreach (var xmlAttachment in xmlMessage.Attachments)
        attachmentList.Add(new PortalMessageAttachment(xmlAttachment, encoding));
      // With the flag set, the Collection wrapper sees a read-only list, so Add, Insert, Remove,
      // Clear and index assignment on Attachments throw NotSupportedException.
      attachmentList.IsReadOnly = true;
      Attachments = new Collection<PortalMessageAttachment>(attachmentList);

      HicCode = hicCode;
      MailboxId = mailboxId;
      _innerMessage = xmlMessage;
      // The caller's array itself is kept, not a copy and not re-serialized XML, so later edits to
      // that array by the caller show here.
      OriginalContent = rawContent;
    }

    public string HicCode { get; private set; }

    public string MailboxId { get; private set; }

    public int Id
    {
      get { return _innerMessage.Id; }
    }

    public DateTime Date
    {
      get { return _innerMessage.Date; }
    }

    public bool IsNew
    {
      get { return _innerMessage.IsNew; }
    }

    public string Text
    {
      get { return _innerMessage.Text; }
    }

    public string Description
    {
      get { return _innerMessage.Description; }
    }

    public int? SubmissionId
    {
      get { return _innerMessage.SubmissionId; }
    }

    public Collection<PortalMessageAttachment> Attachments { get; private set; }

    public byte[] OriginalContent { get; private set; }

    /// <summary>
    /// Repeats the constructor's checks, then delegates to it.
    /// </summary>
    public static PortalMessage Create(string hicCode, string mailboxId, byte[] rawContent)
    {
      if (string.IsNullOrEmpty(hicCode))
        throw new ArgumentNullException("hicCode");
      if (string.IsNullOrEmpty(mailboxId))
        throw new ArgumentNullException("mailboxId");
      if (rawContent == null)
        throw new ArgumentNullException("rawContent");

      return new PortalMessage(hicCode, mailboxId, rawContent);
    }

    /// <summary>
    /// IList&lt;T&gt; is listed again so the explicit ICollection&lt;T&gt;.IsReadOnly below
    /// replaces List&lt;T&gt;'s version, which always reports false; Collection&lt;T&gt; checks
    /// that property before every change.
    /// </summary>
    private class AttachmentList: List<PortalMessageAttachment>, IList<PortalMessageAttachment>
    {
      /// <summary>
      /// Starts false so the constructor can add items, and is set to true once filling is done.
      /// </summary>
      public bool IsReadOnly;

      bool ICollection<PortalMessageAttachment>.IsReadOnly
      {
        get { return IsReadOnly; }
      }
    }

  }

  internal class PortalMessageAttachment
  {
    private XmlRespAttachment _innerAttachment;

    internal PortalMessageAttachment(XmlRespAttachment innerAttachment, Encoding encoding)
    {
      if (innerAttachment == null)
        throw new ArgumentNullException("innerAttachment");
      if (encoding == null)
        throw new ArgumentNullException("encoding");

      _innerAttachment = innerAttachment;
      // Content is derived once from the element text, the attachment's declared type and the
      // message encoding, then cached; Name still reads through to the XML object.
      Content = Helper.GetContentFromXmlRawContent(innerAttachment.RawContent, innerAttachment.Type, encoding);
    }

    public string Name
    {
      get { return _innerAttachment.Name; }
    }

    public byte[] Content { get; private set; }
  }
}
