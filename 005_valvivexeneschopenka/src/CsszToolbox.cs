/*
 * Static helpers for the CSSZ exchange: a buffered stream copy, the writing of an exception as XML
 * elements, and the conversion of an IResult into an XmlDocument. For that conversion the result
 * writes itself through an XmlWriter into memory, and the bytes are then loaded back.
 */
namespace valvivex.eNeschopenka
{
    using System;
    using System.IO;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;

    [ComVisible(false)]
    public class CsszToolbox
    {
        /// <summary>
        /// Reads whole buffers until Read returns 0, writes only the bytes actually read, and
        /// flushes destination once at the end. Buffers under 128 bytes are rejected, and neither
        /// stream is closed or rewound.
        /// </summary>
        public static void Copy(Stream source, Stream destination, byte[] buffer)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (buffer.Length < 128)
            {
                throw new ArgumentException("Buffer is too small", "buffer");
            }
            bool copying = true;
            while (copying)
            {
                int bytesRead = source.Read(buffer, 0, buffer.Length);
                if (bytesRead > 0)
                {
                    destination.Write(buffer, 0, bytesRead);
                }
                else
                {
                    destination.Flush();
                    copying = false;
                }
            }
        }
        /// <summary>
        /// Writes two sibling elements, Exception and Message, so w must be at a position where two
        /// elements are allowed.
        /// </summary>
        public static void ExceptionToXml(Exception exception, XmlWriter w)
        {
            w.WriteStartElement("Exception");
            w.WriteAttributeString("type", exception.GetType().ToString());
            WebException webException = exception as WebException;
            if (webException != null)
            {
                // With an HTTP response the numeric status code is written, e.g. 404 for NotFound;
                // without one, the WebExceptionStatus name is written instead.
                HttpWebResponse response = webException.Response as HttpWebResponse;
                if (response != null)
                {
                    int httpStatusCode = (int)response.StatusCode;
                    w.WriteAttributeString("HttpStatusCode", httpStatusCode.ToString());
                }
                else
                {
                    w.WriteAttributeString("WebExceptionStatus", webException.Status.ToString());
                }
            }
            w.WriteString(exception.ToString());
            w.WriteEndElement();

            // klasicka zprava v pripade chyby
            w.WriteStartElement("Message");
            w.WriteElementString("Line", exception.Message);
            if (exception.InnerException != null)
            {
                w.WriteElementString("Line", exception.InnerException.Message);
                if (exception.InnerException.InnerException != null)
                {
                    w.WriteElementString("Line", exception.InnerException.InnerException.Message);
                }
            }
            w.WriteEndElement();
        }
        /// <summary>
        /// r must implement IInterubleResult, otherwise the cast throws InvalidCastException.
        /// </summary>
        public static XmlDocument ResponseToXmlDocument(IResult r, CsszResult csszResult)
        {
            System.Xml.XmlDocument response = new XmlDocument();
            response.XmlResolver = null;
            response.PreserveWhitespace = true;
            using (MemoryStream ms = new MemoryStream())
            {
                var set = new XmlWriterSettings();
                // With CheckCharacters off, the writer does not reject characters that are invalid
                // in XML.
                set.CheckCharacters = false;
                set.Encoding = System.Text.Encoding.UTF8;
                set.NamespaceHandling = NamespaceHandling.OmitDuplicates;

                using (XmlWriter writer = XmlWriter.Create(ms, set))
                {
                    writer.WriteStartDocument();
                    ((IInterubleResult)r).ToXml("Result", writer, csszResult);
                    writer.WriteEndDocument();
                    // The writer is closed before the stream is rewound, so all buffered output
                    // reaches the MemoryStream before Load reads it from position 0.
                    writer.Close();
                    ms.Position = 0;
                    response.Load(ms);
                }
            }
            return response;
        }
    }
}
