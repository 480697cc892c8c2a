/*
 * Converts attachment payloads between the raw text carried in XML and bytes, according to
 * FileFormat. It also wraps attachments for requests and responses. A request attachment pairs a
 * named file source with the format it should be sent in. A response attachment decodes its
 * Soubor's raw content on first use and caches both the bytes and the text derived from them, so
 * GetTextContent builds on GetContent.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;
using ECommunication.PortalZP.XML;

namespace ECommunication.PortalZP
{
    internal static class Helper
    {
        /// <summary>
        /// TEXT is simply encoded with the given encoding. The base64 formats are decoded first,
        /// then ungzipped or unzipped as their names require. Null input is treated as empty, so
        /// TEXT and BASE64 then yield an empty array.
        /// </summary>
        public static byte[] GetContentFromXmlRawContent(string rawContent, FileFormat format, Encoding encoding)
        {
            rawContent = rawContent ?? string.Empty;

            switch (format)
            {
                case FileFormat.TEXT:
                    // no conversion needed
                    return encoding.GetBytes(rawContent);
                case FileFormat.BASE64:
                    return Convert.FromBase64String(rawContent);
                case FileFormat.GZIP_BASE64:
                    return CompressionHelper.UnGzip(Convert.FromBase64String(rawContent));
                case FileFormat.ZIP_BASE64:
                    return CompressionHelper.UnZip(Convert.FromBase64String(rawContent));
                default:
                    // Any format not listed above is rejected instead of being passed through.
                    throw new NotSupportedException(string.Format("The file format '{0}' is not supported yet", format));
            }
        }

        /// <summary>
        /// This is the outgoing direction. Only TEXT, BASE64 and GZIP_BASE64 are handled here; any
        /// other value, including ZIP_BASE64, reaches the default branch and throws.
        /// </summary>
        public static string GetXmlRawContentFromContent(byte[] content, FileFormat format, Encoding encoding)
        {
            content = content ?? new byte[0];

            switch (format)
            {
                case FileFormat.TEXT:
                    // no conversion needed
                    return encoding.GetString(content);
                case FileFormat.BASE64:
                    // InsertLineBreaks wraps the base64 every 76 characters, and the surrounding
                    // CRLFs put the payload on its own lines. Convert.FromBase64String ignores
                    // this whitespace, so GetContentFromXmlRawContent reads the result back
                    // unchanged.
                    return "\r\n" + Convert.ToBase64String(content, Base64FormattingOptions.InsertLineBreaks) + "\r\n";
                case FileFormat.GZIP_BASE64:
                    // Compression happens before encoding, the reverse of the UnGzip-after-decode
                    // order on the read path.
                    content = CompressionHelper.Gzip(content);
                    return "\r\n" + Convert.ToBase64String(content, Base64FormattingOptions.InsertLineBreaks) + "\r\n";
                default:
                    throw new NotSupportedException(string.Format("Support of the file format '{0}' is not implemented yet.", format));
            }
        }
    }

    internal class RequestAttachment
    {
        private IFileSource _fileSource;
        private FileFormat _fileFormat;

        /// <summary>
        /// A name is required because FileName exposes fileSource.Name directly and is not checked
        /// again later.
        /// </summary>
        public RequestAttachment(IFileSource fileSource, FileFormat fileFormat)
        {
            if (fileSource == null)
            {
                throw new ArgumentNullException("fileSource");
            }

            if (string.IsNullOrEmpty(fileSource.Name))
            {
                throw new ArgumentException("File source must define a name");
            }

            this._fileSource = fileSource;
            this._fileFormat = fileFormat;
        }

        internal IFileSource FileSource
        {
            get { return this._fileSource; }
        }

        public string FileName
        {
            get { return this._fileSource.Name; }
        }

        public FileFormat FileFormat
        {
            get { return this._fileFormat; }
        }
    }

    internal class RequestAttachmentCollection : System.Collections.ObjectModel.Collection<RequestAttachment>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestAttachmentCollection"/> class
        /// that is empty and has the default initial capacity.
        /// </summary>
        public RequestAttachmentCollection()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestAttachmentCollection"/> class
        /// as a wrapper for the specified list.
        /// </summary>
        /// <param name="list">The list that is wrapped by the new collection.</param>
        /// <exception cref="ArgumentNullException"><paramref name="list"/> is null.</exception>
        public RequestAttachmentCollection(System.Collections.Generic.IList<RequestAttachment> list)
            : base(list)
        {
        }

        #endregion

        /// <summary>
        /// This shortcut goes through the RequestAttachment constructor, so a null source or a
        /// source without a name throws here as well.
        /// </summary>
        public void Add(IFileSource fileSource, FileFormat fileFormat)
        {
            this.Add(new RequestAttachment(fileSource, fileFormat));
        }
    }

    internal class ResponseAttachment
    {
        private Encoding _responseEncoding;
        private Soubor _soubor;
        private byte[] _content;
        private string _textContent;

        internal ResponseAttachment(Soubor soubor, Encoding responseEncoding)
        {
            if (soubor == null)
            {
                throw new ArgumentNullException("soubor");
            }

            if (responseEncoding == null)
            {
                throw new ArgumentNullException("responseEncoding");
            }

            this._soubor = soubor;
            this._responseEncoding = responseEncoding;
        }

        public string Name
        {
            get { return this._soubor.Jmeno; }
        }

        public byte[] GetContent()
        {
            // Decoding runs only on the first call. Later calls return the same cached array, so
            // changes a caller makes to it are seen by later calls and by GetTextContent.
            if (this._content == null)
            {
                this._content = Helper.GetContentFromXmlRawContent(this._soubor.RawContent, this._soubor.Format, this._responseEncoding);
            }

            return this._content;
        }

        public string GetTextContent()
        {
            if (this._textContent == null)
            {
                byte[] content = this.GetContent();
                // The encoding detected from the bytes is preferred. The response encoding is used
                // only when DetectEncoding returns null.
                Encoding encoding = TextHelper.DetectEncoding(content) ?? this._responseEncoding;

                // The decoded string is cached, so detection and decoding happen once per
                // instance.
                this._textContent = encoding.GetString(content);
            }

            return this._textContent;
        }
    }
}
