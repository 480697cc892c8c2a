/*
 * Builds a PDF through PdfExportHelper from data that a COM or .NET client feeds in piece by
 * piece. PXML text accumulates in a StringBuilder, and optional declaration and header strings sit
 * alongside it. Appendix objects (images, dental charts, index records, attachments) are collected
 * in a list. The usual order is to set Declaration, Header and BlobType, call Append or
 * ReadFromFile, add rich objects, and finally call Execute with the target path. Nothing is reset
 * after Execute, so repeating it converts the same input again. Most entry points trace their
 * start, end and failure to System.Diagnostics.Trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using valvivex.import;
using EDokument.RichObjects;

namespace EDokument
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None), System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("C24C5362-7705-429E-823F-031A71F6928D")]
    public class PdfCreator
    {
        /// <summary>
        /// The default switch value "1" enables both switches unless the application configuration
        /// overrides them. ssIntf logs calls, and ssIntfData dumps the full PXML, declaration and
        /// header on Execute.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(PdfCreator).ToString(), "Protokoluje rozhranni "+typeof(PdfCreator).ToString(), "1");
        private static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(PdfCreator).ToString()+"Data", "Protokoluje data pro rozhranni "+typeof(PdfCreator).ToString(), "1");

        private string declaration = null;
        private string header = null;
        /// <summary>
        /// Holds the concatenated PXML from every Append and ReadFromFile call, with no separator
        /// inserted between pieces.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        private InputBlobType blobType;
        /// <summary>
        /// Appendix objects in insertion order, passed to the converter as an array snapshot at
        /// Execute time.
        /// </summary>
        private List<IRichObject> _richObjects = new List<IRichObject>();


        public PdfCreator()
        {
            // Every new instance starts with PxmlPcDoktor until a client sets BlobType.
            this.blobType = InputBlobType.PxmlPcDoktor;
        }

#region Deklarace
        public string Declaration
        {
            get { return declaration; }
            set 
            {
                // Log lines use the form [switch name]|sortable local time|+Member|value; "+"
                // marks entry and "-" marks exit.
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Declaration|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), value));
                declaration = value; 
            }
        }
#endregion
#region Hlavicka
        public string Header
        {
            get { return header; }
            set 
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Header|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), value));
                header = value; 
            }
        }
#endregion
#region Biobjekty
        /// <summary>
        /// Empties only the PXML buffer; declaration, header, blob type and rich objects keep their
        /// values.
        /// </summary>
        public void Clear()
        {
            sb.Length=0;
        }
        public void Append(string pxml)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Append|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), pxml));
            try
            {
                sb.Append(pxml);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Append.FAIL|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), ex.ToString()));
                // Trace.Fail reports the exception to the trace listeners before it is rethrown
                // unchanged to the caller.
                Trace.Fail(ex.ToString());
                throw;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Append", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }
#endregion
#region BlobType
        // property BlobType
        public int BlobType
        {
            get { return (int)blobType; }
            // The integer is cast straight to InputBlobType without range checking, so any int is
            // stored as given.
            set { blobType = (InputBlobType)value; }
        }
#endregion
#region Execute
        public void Execute(string pdfFn)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Execute|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), pdfFn));
            try
            {
                // The whole buffer is materialised once here and then passed to the converter
                // wrapped in a GenericBlob.
                string pxml = sb.ToString();
                Trace.WriteLineIf(ssIntfData.Enabled, pxml);
                Trace.WriteLineIf(ssIntfData.Enabled, declaration);
                Trace.WriteLineIf(ssIntfData.Enabled, header);
                // A log directory is generated for each Execute call and handed to the converter
                // together with all collected inputs.
                string logDir = PdfExportHelper.GenerateLogDir();
                PdfExportHelper.Convert2Pdf(pdfFn, blobType, new GenericBlob(pxml), declaration, header, logDir, _richObjects.ToArray());
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Execute.FAIL|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), ex.ToString()));
                Trace.Fail(ex.ToString());
                throw;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Execute", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }
#endregion

        public void ReadFromFile(string pxmlFileName)
        {
		    // Reads the entire file with the system default ANSI code page and appends it to
		    // whatever is already buffered.
		    using(StreamReader sr = new StreamReader(pxmlFileName, Encoding.Default))
		    {
				string pxml = sr.ReadToEnd();
            	sb.Append(pxml);
			}
        }

        /// <summary>
        /// Instead of writing a PDF, this serialises the converter input (fixed PxmlPcDoktor type,
        /// declaration, header, buffered PXML) as XML into the caller's COM stream.
        /// </summary>
        [Obsolete]
        public void PrepareInput(IStream resultXml)
        {
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+PrepareInput", ssIntf.DisplayName, DateTime.Now.ToString("s")));
                string pxml = sb.ToString();
                Trace.WriteLineIf(ssIntfData.Enabled, pxml);
                Trace.WriteLineIf(ssIntfData.Enabled, declaration);
                string tmpPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "Temporary")+"\\";
                if (!Directory.Exists(tmpPath)) Directory.Exists(tmpPath);

                PdfExportHelper.Convert2PdfInput inp;
                inp = new PdfExportHelper.Convert2PdfInput();
                inp.blobType = InputBlobType.PxmlPcDoktor;
                inp.declaration = declaration;
                inp.header = header;
                inp.pxml = pxml;

                PdfExportHelper pdfExportHelper = new PdfExportHelper();
                // The XML document is built in memory first, so nothing is written to resultXml if
                // the conversion throws.
                XmlDocument xmlDoc = pdfExportHelper.ConvertInput2Xml(inp);
                using(StreamAdaptor writer = new StreamAdaptor(resultXml))
                {
                    xmlDoc.Save(writer);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal int RichObjectCount
        {
            get { return _richObjects.Count; }
        }

        /// <summary>
        /// A null object is rejected here, so the list never contains null entries.
        /// </summary>
        public void AppendRichObject(IRichObject richObject)
        {
            if (richObject == null)
                throw new ArgumentNullException("richObject");
            _richObjects.Add(richObject);
        }

        public void AppendRichObjectFromFile(string filePath)
        {
            // The path is trimmed in place; null, empty or whitespace-only paths all raise
            // ArgumentNullException.
            if (filePath == null || (filePath = filePath.Trim()) == String.Empty)
                throw new ArgumentNullException("filePath");
            using (FileStream file = File.OpenRead(filePath))
                AppendRichObject(file);
        }

        public void AppendRichObjectFromStream(IStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            int count;
            // The COM stream is copied in 64 KB chunks into a MemoryStream, which gives the
            // deserialisation chain a seekable stream it can rewind between attempts.
            byte[] buffer = new byte[0x10000];
            using (StreamAdaptor adaptor = new StreamAdaptor(stream))
            using (MemoryStream memory = new MemoryStream())
            {
                while ((count = adaptor.Read(buffer, 0, buffer.Length)) > 0)
                    memory.Write(buffer, 0, count);
                // Rewinds the copy so the first deserialisation attempt reads from the start of
                // the data.
                memory.Position = 0;
                AppendRichObject(memory);
            }
        }

        public void AppendixAddPicture(string pictureFilePath, string pictureCaption)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+AppendixAddPicture|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), pictureFilePath, pictureCaption));
            try
            {
                // The path is trimmed before use, and blank values are rejected the same way as in
                // AppendRichObjectFromFile.
                if (pictureFilePath == null || (pictureFilePath=pictureFilePath.Trim()) == String.Empty)
                    throw new ArgumentNullException("pictureFilePath");
                byte[] buffer = File.ReadAllBytes(pictureFilePath);
                // A zero-byte file adds nothing and raises no error; only a trace line records
                // that it was skipped.
                if (buffer.Length == 0)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|ignoring append - empty file|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), pictureFilePath, pictureCaption));
                    return;
                }
                ImageInfo image = new ImageInfo();
                image.Caption = pictureCaption;
                image.ImageBytes = buffer;
                AppendRichObject(image);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-AppendixAddPicture.FAIL|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), ex.ToString()));
                Trace.Fail(ex.ToString());
                throw;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-AppendixAddPicture", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        /// <summary>
        /// Probes the stream against each known appendix type in a fixed order, and the first type
        /// whose serializer accepts the root element wins. For example, XML whose root matches
        /// DentalCrossData fails the ImageInfo and DentalCrossImage checks, each of which rewinds
        /// the stream, and is then read as DentalCrossData. The stream must be seekable for this
        /// rewinding to work.
        /// </summary>
        private void AppendRichObject(Stream stream)
        {
            IRichObject result;
            if (TryDeserializeRichObject<ImageInfo>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<DentalCrossImage>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<DentalCrossData>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<AttachmentCollection>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<CpitnInfo>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<PbiInfo>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<ApiInfo>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<ExudaceInfo>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            if (TryDeserializeRichObject<GingivalRecessionInfo>(stream, out result))
            {
                _richObjects.Add(result);
                return;
            }
            // Reached only when none of the nine type checks matched the stream's root element.
            throw new FormatException(string.Format("Cannot deserialize appendix object."));
        }

        /// <summary>
        /// XmlSerializer.CanDeserialize checks only whether the reader's root element matches T;
        /// the full body is parsed only after that check succeeds.
        /// </summary>
        private static bool TryDeserializeRichObject<T>(Stream stream, out IRichObject result)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            object obj = null;
            // The position is saved because creating the reader consumes input even when the type
            // does not match.
            long position = stream.Position;
            // XmlReader.Create leaves the underlying stream open when the reader is disposed, so
            // the caller can keep using it for later attempts.
            using (XmlReader reader = XmlReader.Create(stream))
                if (serializer.CanDeserialize(reader))
                    obj = serializer.Deserialize(reader);
            if (obj == null)
                stream.Position = position;
            return (result = (IRichObject)obj) != null;
        }
    }
}
