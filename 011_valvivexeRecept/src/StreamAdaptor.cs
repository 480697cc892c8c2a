using System;
using System.IO;
using System.Runtime.InteropServices;

namespace valvivex.eRecept
{
    /// <summary>
    /// Adaptor pro převod a XML DOM objektu na stream.
    /// </summary>
    [ComVisible(false)]
    public class StreamAdaptor : Stream
    {
        /// <summary>
        /// Vytvoří stream na základě stream objektu (dědí od IStream).
        /// </summary>
        /// <param name="stream">IStream objekt.</param>
        /// <returns>.Net Stream</returns>
        public static Stream CreateFromIStream(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            // A DOMDocument is not wrapped. Its XML text is parsed again and saved into a
            // MemoryStream. An empty xml property leaves that document with no content.
            if (stream == null)
            {
                throw new ArgumentException("Parametr stream nemůže být null.");
            }
            System.Xml.XmlDocument doc;
            NETMSXML2.DOMDocument neFromIStream = stream as NETMSXML2.DOMDocument;
            if (neFromIStream != null)
            {
                // With a null resolver, no external DTDs or entities are fetched while parsing.
                doc = new System.Xml.XmlDocument { XmlResolver = null };
                if (!string.IsNullOrEmpty(neFromIStream.xml))
                {
                    doc.LoadXml(neFromIStream.xml);
                }
                Stream memstream = new MemoryStream();
                doc.Save(memstream);
                memstream.Position = 0;
                return memstream;
            }
            else
            {
                return new StreamAdaptor(stream);
            }
        }

        /// <summary>
        /// Je stream typu DOMDocument?
        /// </summary>
        /// <param name="stream">System.Runtime.InteropServices.ComTypes.IStream</param>
        /// <returns></returns>
        public static bool IsDOMDocument(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            return new XMLDOMDocumentManipulator(stream).IsXMLDOMDocumentSupported();
        }

        private System.Runtime.InteropServices.ComTypes.IStream inner;

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="stream"></param>
        private StreamAdaptor(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            inner = stream;
        }

        /// <summary>
        /// Může stream číst?
        /// </summary>
        public override bool CanRead { get { return true; } }

        /// <summary>
        /// Může přeskakovat v rámci streamu?
        /// </summary>
        public override bool CanSeek { get { return false; } }

        /// <summary>
        /// Může stream zapisovat?
        /// </summary>
        public override bool CanWrite { get { return true; } }

        /// <summary>
        /// Potvrdí zapsaná data do streamu.
        /// </summary>
        public override void Flush()
        {
            inner.Commit(0);
        }

        /// <summary>
        /// Delka streamu.
        /// </summary>
        public override long Length
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Pozice v rámci streamu.
        /// </summary>
        public override long Position
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Načte data ze streamu.
        /// </summary>
        /// <param name="buffer">pole byte</param>
        /// <param name="offset">offset</param>
        /// <param name="count">kolik nactu</param>
        /// <returns></returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Only offset 0 is accepted, so data always lands at the start of buffer.
            if (offset != 0)
            {
                throw new ArgumentException("musi byt nula", "offset");
            }
            // IStream.Read writes the byte count through the pointer, so binary data (zero bytes
            // included) is counted right. The buffer is cleared first for a stream that does not
            // report the count: then the count is taken from the first zero byte.
            IntPtr pnBytes = Marshal.AllocHGlobal(sizeof(int));
            Marshal.WriteInt32(pnBytes, 0);
            Array.Clear(buffer, 0, buffer.Length);
            inner.Read(buffer, count, pnBytes);
            int bytescopied = Marshal.ReadInt32(pnBytes);
            Marshal.FreeHGlobal(pnBytes);

            if (bytescopied == 0)
            {
                // Example: 5 bytes read into a cleared 8-byte buffer leave the first zero at index
                // 5, so 5 is returned.
                bytescopied = Array.IndexOf(buffer, (byte)0x00);
                // With no zero byte the whole buffer length counts as read, e.g. 4096 for a full
                // 4096-byte buffer, even when count was smaller.
                if (bytescopied == -1)
                    bytescopied = buffer.Length;
            }

            return bytescopied;
        }

        /// <summary>
        /// Nastaví pozici v rámci streamu.
        /// </summary>
        /// <param name="offset">offset</param>
        /// <param name="origin">origin</param>
        /// <returns></returns>
        public override long Seek(long offset, SeekOrigin origin)
        {
            int iOrigin;

            // Values 0, 1 and 2 are the COM seek origins for start, current position and end.
            switch (origin)
            {
                case SeekOrigin.Begin:
                    iOrigin = 0;
                    break;
                case SeekOrigin.Current:
                    iOrigin = 1;
                    break;
                case SeekOrigin.End:
                    iOrigin = 2;
                    break;
                default:
                    throw new ArgumentException("Neplatný parametr origin", "origin");
            }

            // The new-position pointer is zero, so the position is never reported back and 0 is
            // returned.
            IntPtr pnBytes = new IntPtr();
            inner.Seek(offset, iOrigin, pnBytes);
            return pnBytes.ToInt64();
        }

        /// <summary>
        /// Nastaví délku streamu.
        /// </summary>
        /// <param name="value">value</param>
        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Zapíše data do streamu.
        /// </summary>
        /// <param name="buffer">Pole byte</param>
        /// <param name="offset">offset</param>
        /// <param name="count">počet byte</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Nothing is written when count is not greater than offset. With a positive offset,
            // count bytes starting at offset are copied, e.g. offset 2 and count 5 send buffer[2]
            // through buffer[6]. Offset plus count must therefore not exceed the buffer length.
            if (count > offset)
            {
                if (offset > 0)
                {
                    byte[] b1 = new byte[count];
                    Array.Copy(buffer, offset, b1, 0, b1.Length);
                    inner.Write(b1, b1.Length, IntPtr.Zero);
                }
                else
                {
                    inner.Write(buffer, count, IntPtr.Zero);
                }
            }
        }

    }
}
