using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;

namespace ECommunication.PVZP
{
  /// <summary>
  /// Represents a PVZP response. This response encapsulates data from <see cref="ECommunication">ECommunication</see> server.
  /// </summary>
  class PortalPvzpResponse : IServerResponse
  {
    RawResponse _rawResponse = new RawResponse();

    public PortalPvzpResponse()
    {
    }

    /// <summary>
    /// Creates an instance with the specified response.
    /// </summary>
    /// <param name="rawBytes">The response received from the server</param>
    /// <param name="encoding">Encoding of the response</param>
    internal PortalPvzpResponse(byte[] rawBytes, System.Text.Encoding encoding)
    {
      Initialize(rawBytes, encoding);
    }

    void Initialize(byte[] rawBytes, System.Text.Encoding encoding)
    {
      if (rawBytes == null)
      {
        throw new ArgumentNullException("rawBytes");
      }

      if (encoding == null)
      {
        encoding = System.Text.Encoding.UTF8;
      }

      // Loads into the existing _rawResponse, so fields not present in the new data may keep
      // values from an earlier load.
      var persistor = new XmlPersistor<RawResponse>(_rawResponse);
      using (var stream = new MemoryStream(rawBytes))
      {
        persistor.LoadFromStream(stream, encoding);
      }

      // When the server gives no submission id, the local time is used, e.g. "240315143005" for 15
      // March 2024 14:30:05. Ids generated in the same second are equal.
      if (string.IsNullOrEmpty(_rawResponse.SubmissionID))
      {
        _rawResponse.SubmissionID = DateTime.Now.ToString("yyMMddHHmmss");
      }
    }

    #region IServerResponse Members

    public bool Success
    {
      // Only code 0 counts as success; a missing code element deserializes as 0 as well.
      get { return _rawResponse != null && _rawResponse.Code == 0; }
    }

    public SentResultEnum SentResult
    {
      get { return (Success ? SentResultEnum.Success : SentResultEnum.Failure); }
    }

    /// <summary>
    /// PVZP compatibility. When the response has no submission ID, one is generated from the current time.
    /// </summary>
    public string SubmissionId
    {
      get { return (_rawResponse == null ? null : _rawResponse.SubmissionID); }
    }

    /// <summary>
    /// No receiptId.
    /// </summary>
    public string ReceiptId
    {
      get { return null; }
    }

    /// <summary>
    /// No receiptId.
    /// </summary>
    public string ReceiptId2
    {
      get { return null; }
    }

    /// <summary>
    /// Returns code.
    /// </summary>
    public string ErrorCode
    {
      get { return (_rawResponse != null ? _rawResponse.Code.ToString(CultureInfo.InvariantCulture) : null); }
    }

    /// <summary>
    /// Returns message.
    /// </summary>
    public string ErrorText
    {
      get { return (_rawResponse != null ? _rawResponse.Message : null); }
    }

    /// <summary>
    /// Returns the raw bytes from this response.
    /// </summary>
    public byte[] RawData
    {
      get
      {
        if (_rawResponse == null)
        {
          return new byte[0];
        }
        byte[] ret;
        using (var mem = new MemoryStream())
        {
          SaveToStream(mem);
          mem.Position = 0;
          ret = new byte[mem.Length];
          // A single Read is enough here because a MemoryStream returns all remaining bytes in one
          // call.
          mem.Read(ret, 0, ret.Length);
        }
        return ret;
      }
    }

    /// <summary>
    /// Saves the data from this receiption to the specified file
    /// </summary>
    /// <param name="filePath">Target file path.</param>
    public void SaveToFile(string filePath)
    {
      if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("filePath");
      }
      filePath = Environment.ExpandEnvironmentVariables(filePath);
      filePath = Path.GetFullPath(filePath);

      // FileMode.Create truncates an existing file.
      using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read))
      {
        SaveToStream(fs);
      }
    }

    /// <summary>
    /// Saves the data from this receiption to the specified COM stream.
    /// </summary>
    /// <param name="stream"></param>
    public void SaveToComStream(IStream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }
      using (var streamWrapper = new DataStreamFromComStream(stream))
      {
        SaveToStream(streamWrapper);
      }
    }

    /// <summary>
    /// Saves the data from this receiption to the specified stream.
    /// </summary>
    /// <param name="stream"></param>
    public void SaveToStream(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }
      var persistor = new XmlPersistor<RawResponse>(_rawResponse);
      persistor.OmitXmlDeclaration = false; // the XML declaration is written too.
      persistor.SaveToStream(stream, System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// Loads data for this response from the specified file.
    /// </summary>
    /// <param name="filePath"></param>
    public void LoadFromFile(string filePath)
    {
      if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("filePath");
      }
      filePath = Environment.ExpandEnvironmentVariables(filePath);
      filePath = Path.GetFullPath(filePath);

      using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        LoadFromStream(fs);
      }
    }

    /// <summary>
    /// Loads data for this response from the specified COM stream.
    /// </summary>
    /// <param name="stream"></param>
    public void LoadFromComStream(IStream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }

      using (var streamWrapper = new DataStreamFromComStream(stream))
      {
        LoadFromStream(streamWrapper);
      }
    }

    /// <summary>
    /// Loads data for this response from the specified stream.
    /// </summary>
    /// <param name="stream"></param>
    public void LoadFromStream(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }

      // The data is read from the current position to the end of the stream.
      byte[] buf;
      using (var mem = new MemoryStream())
      {
        stream.CopyTo(mem);
        buf = mem.ToArray();
      }
      // A null encoding makes Initialize read the data as UTF-8, which matches what SaveToStream
      // writes.
      Initialize(buf, null);
    }

    #endregion
  }

  /// <summary>
  /// Elements must be in this namespace, or the XML serializer leaves the properties at their
  /// defaults.
  /// </summary>
  [XmlRoot("response", Namespace = "http://schemas.pvzp.cz/portal", IsNullable = false)]
  public class RawResponse
  {    
    /// <summary>
    /// The result of procession the request on the server
    /// * 0 = success 
    /// other values indicates some error.
    /// </summary>    
    [XmlElement("code")]
    public int Code { get; set; }

    /// <summary>
    /// The message informing about the processing result.
    /// </summary>     
    [XmlElement("message")]
    public string Message { get; set; }

    /// <summary>
    /// The value of submission id.
    /// </summary>    
    [XmlElement("submissionid")]
    public string SubmissionID { get; set; }
  }

  [Serializable]
  [XmlRoot("TrustedHttpsCertificate", Namespace = "", IsNullable = false)]
  public class XmlTrustedHttpsCertificate
  {
    [XmlAttribute]
    public string Digest { get; set; }

    [XmlIgnore]
    internal bool IsEmpty
    {
      get
      {
        // Whitespace counts as a value here, but the setter on the settings class trims it to
        // null.
        return string.IsNullOrEmpty(Digest);
      }
    }

    internal void ClearEmptyNodes()
    {
    }
  }
}
