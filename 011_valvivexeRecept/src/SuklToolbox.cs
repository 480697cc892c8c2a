/*
 * Small helpers: a buffered stream copy, an XML rendering of an exception with up to two
 * inner-exception messages, and conversion of an IResult into an XmlDocument by writing it to
 * memory and reading it back.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eRecept
{
  [ComVisible(false)]
  public static class SuklToolbox
  {
    public static void Copy(System.IO.Stream source, System.IO.Stream destination, byte[] buffer)
    {
      if (source == null)
        throw new ArgumentNullException(nameof (source));
      if (destination == null)
        throw new ArgumentNullException(nameof (destination));
      if (buffer == null)
        throw new ArgumentNullException(nameof (buffer));
      if (buffer.Length < 128)
        throw new ArgumentException("Buffer is too small", nameof (buffer));
      // Read is called until it returns 0, then the destination is flushed. Neither stream is
      // closed or rewound, and any buffer of 128 bytes or more only changes how much each Read can
      // return.
      bool reading = true;
      while (reading)
      {
        int count = source.Read(buffer, 0, buffer.Length);
        if (count > 0)
        {
          destination.Write(buffer, 0, count);
        }
        else
        {
          destination.Flush();
          reading = false;
        }
      }
    }

    /// <summary>
    /// Writes two sibling elements, Exception and Message, so the writer must already be inside an
    /// element. For a WebException carrying an HTTP response, the status code is added, for example
    /// HttpStatusCode="404". Message gets one Line for the exception and one for each of at most
    /// two inner levels.
    /// </summary>
    public static void ExceptionToXml(Exception exception, XmlWriter w)
    {
      w.WriteStartElement("Exception");
      w.WriteAttributeString("type", exception.GetType().ToString());
      if (exception is WebException && ((WebException) exception).Response is HttpWebResponse)
      {
        int statusCode = (int) ((HttpWebResponse) ((WebException) exception).Response).StatusCode;
        w.WriteAttributeString("HttpStatusCode", statusCode.ToString());
      }
      w.WriteString(exception.Message);
      w.WriteEndElement();
      w.WriteStartElement("Message");
      w.WriteElementString("Line", exception.Message);
      if (exception.InnerException != null)
      {
        w.WriteElementString("Line", exception.InnerException.Message);
        if (exception.InnerException.InnerException != null)
          w.WriteElementString("Line", exception.InnerException.InnerException.Message);
      }
      w.WriteEndElement();
    }

    public static XmlDocument ResponseToXmlDocument(IResult r)
    {
      XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
      using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
      {
        XmlWriterSettings settings = new XmlWriterSettings()
        {
          Indent = true
        };
        using (XmlWriter w = XmlWriter.Create((System.IO.Stream) stream, settings))
        {
          w.WriteStartDocument();
          r.ToXml("Result", w);
          w.WriteEndDocument();
          // Close flushes the writer's buffer into the stream; without it the stream could be
          // incomplete when rewound and loaded.
          w.Close();
          stream.Position = 0L;
          xmlDocument.Load((System.IO.Stream) stream);
        }
      }
      return xmlDocument;
    }
  }
}
