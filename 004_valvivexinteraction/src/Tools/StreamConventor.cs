using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Převody IStream na string a zpět; vlastní IStream nad MemoryStream místo MSXML.
    /// </summary>
    [ComVisible(false)]
    public static class StreamConventor
    {
        /// <summary>
        /// Zapíše string v UTF-8 do outStream od jeho aktuální pozice; null a "" nezapíší nic.
        /// </summary>
        public static void StringToIStream(IStream outStream, string inString)
        {
            byte[] data = string.IsNullOrEmpty(inString) ? new byte[0] : Encoding.UTF8.GetBytes(inString);

            // pokud se jedná o DOMDocument hostitele, načte data jeho metodou load
            var XMLDOMManipulator = new XMLDOMDocumentManipulator(outStream);
            if (XMLDOMManipulator.IsXMLDOMDocumentSupported())
            {
                XMLDOMManipulator.SaveToXMLDOMDocument(data);
            }
            else
            {
                outStream.Write(data, data.Length, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Vrací celý obsah streamu (od začátku) jako text; null pro null stream.
        /// </summary>
        public static string toString(IStream inStream)
        {
            if (inStream == null)
                return null;

            inStream.Seek(0, 0 /* STREAM_SEEK_SET */, IntPtr.Zero);
            var buffer = new byte[4096];
            IntPtr pcbRead = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                using (var data = new MemoryStream())
                {
                    int read;
                    do
                    {
                        inStream.Read(buffer, buffer.Length, pcbRead);
                        read = Marshal.ReadInt32(pcbRead);
                        data.Write(buffer, 0, read);
                    } while (read > 0);

                    data.Position = 0;
                    // StreamReader drops a byte order mark and honours UTF-16 ones.
                    using (var reader = new StreamReader(data, Encoding.UTF8, true))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pcbRead);
            }
        }

        /// <summary>
        /// Nový IStream v paměti, případně se zapsaným source.
        /// </summary>
        public static IStream FromString(string source)
        {
            IStream stream = new UnmanagedStreamWrapper(new MemoryStream());
            StringToIStream(stream, source);
            return stream;
        }
    }
}
