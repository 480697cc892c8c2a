/*
 * Wraps an Ekomunikace XML document returned by the portal and exposes its session status,
 * submission id and error fields. Incoming bytes are deserialized through XmlPersistor into the
 * held Ekomunikace object. Output is always serialized with the Windows-1250 code page and an XML
 * declaration. All load and save entry points, whether for files, COM streams or byte arrays, go
 * through LoadFromStream/Initialize and SaveToStream.
 */
using System;
using System.IO;
using System.Text;

using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;

using ECommunication.SOLBEDEX.XML;

namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// 3.2  SIMPLE RESPONSE MESSAGES (Protocol response) -> 3.2.3  Server-client error (100)
    ///      https://www.solbedex.cz/~/media/Files/ePrihlaska/standard/dokumenty%20k%20portalu/CLIENT_TO_SERVER_COMMUNICATION_PROTOCOL_V1.4.pdf
    /// </summary>
    internal class PortalSolbedexResponse : IPortalSolbedexResponse, IServerResponse
    {

        #region "Private membres"

        /// <summary>
        /// Starts as an empty document, so a response built with the parameterless constructor
        /// reports Success as false while the document has no Session.
        /// </summary>
        private Ekomunikace _ekomunikace = new Ekomunikace();

        #endregion "Private membres"

        #region "Constructors"

        public PortalSolbedexResponse(){}
        internal PortalSolbedexResponse(byte[] rawBytes, Encoding encoding){
            this.Initialize(rawBytes, encoding);
        }

        internal PortalSolbedexResponse(Ekomunikace ekomunikace) {
            if(ekomunikace == null) {
                throw new ArgumentNullException("ekomunikace");
            }
            this._ekomunikace = ekomunikace;
        }

        #endregion "Constructors"

        #region "Private methods"

        /// <summary>
        /// A null encoding falls back to the Windows-1250 code page. This is the path
        /// LoadFromStream always takes, because it passes null.
        /// </summary>
        private void Initialize(byte[] rawBytes, Encoding encoding)
        {
            if(rawBytes == null){
                throw new ArgumentNullException("rawBytes");
            }
            if(encoding == null){
                encoding = Encoding.GetEncoding(1250);
            }
            // Take the bytes, make them into a memory stream, and then feed to the xml serializer:
            var xper = new XmlPersistor<Ekomunikace>(this._ekomunikace);
            using(var memoryStream=new MemoryStream(rawBytes)){
                xper.LoadFromStream(memoryStream, encoding);
            }
        }



        #endregion "Private methods"

        #region "IPortalSolbedexResponse methods and properties"

        public bool Success{
            get{
                // Success is true only when the session status code is exactly the string "100".
                // Any other code, a missing session or a missing document gives false.
                if(this._ekomunikace == null || this._ekomunikace.Session == null){
                    return false;
                }
                return (this._ekomunikace.Session.StatusCode == "100");
            }
        }

        public SentResultEnum SentResult{
            get {
                if(!this.Success){
                    return SentResultEnum.Failure;
                }
                return SentResultEnum.Success;
            }
        }

        /// <summary>
        /// Odesílání portabilní datové zprávy obsahující XML datasoubor že standardu solbedex oz v1.03
        /// metoda a) WEB službou.  (viz. kapitola 4.1.1 určená pro WEB službu)
        /// podání Podává se id dokumentu vracené volanou operací eComm_SendMessage.
        /// </summary>
        public string SubmissionId {
            get { return this.ReceiptId; }
        }

        public string ReceiptId{
            // ReceiptId, ErrorCode, ErrorText and SessionId read Session directly, so they need a
            // loaded document with a Session element.
            get { return this._ekomunikace.Session.IdPodani; }    
        }

        public string ReceiptId2 {
            get { return null; }
        }

        public string ErrorCode {
            get { return this._ekomunikace.Session.StatusCode; }
        }

        public string ErrorText {
            get { return this._ekomunikace.Session.StatusLine; }
        }

        public string SessionId {
            get { return this._ekomunikace.Session.Id; }
        }

        /// <summary>
        /// raw content of this response in XML encoded by WINDOWS-1250
        /// </summary>
        public byte[] RawData{
            get{
                if(this._ekomunikace == null){
                    return new byte[]{};
                }
                byte[] rawBytes;
                using(var mstream = new MemoryStream()){
                    // Serializes into a memory buffer, then rewinds it so the full serialized
                    // content can be copied into the returned array.
                    this.SaveToStream(mstream);
                    mstream.Position = 0;
                    rawBytes = new byte[mstream.Length];
                    mstream.Read(rawBytes, 0, rawBytes.Length);
                }
                return rawBytes;
            }
        }

        public void SaveToFile(string filePath) {
            // A path that is empty after trimming is rejected. Environment variables such as
            // %TEMP% are expanded, and the result is made absolute against the current directory.
            if(filePath == null || (filePath = filePath.Trim()) == string.Empty) {
                throw new ArgumentNullException("filePath");
            }
            filePath = Environment.ExpandEnvironmentVariables(filePath);
            filePath = Path.GetFullPath(filePath);
            // FileMode.Create replaces any existing file. Other processes may read it while it is
            // being written.
            using(var stream=new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                this.SaveToStream(stream);
            }
        }

        public void SaveToComStream(IStream stream) {
            if(stream == null) {
                throw new ArgumentNullException("stream");
            }
            using(var dstream=new DataStreamFromComStream(stream)) {
                this.SaveToStream(dstream);
            }
        }

        public void SaveToStream(Stream stream) {
            if(stream == null) {
                throw new ArgumentNullException("stream");
            }
            var xper = new XmlPersistor<Ekomunikace>(this._ekomunikace);
            xper.OmitXmlDeclaration = false;
            xper.SaveToStream(stream, Encoding.GetEncoding(1250));
        }

        public void LoadFromFile(string filePath) {
            if(filePath == null || (filePath = filePath.Trim()) == string.Empty) {
                throw new ArgumentNullException("filePath");
            }
            filePath = Environment.ExpandEnvironmentVariables(filePath);
            filePath = Path.GetFullPath(filePath);
            using(var stream=new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                this.LoadFromStream(stream);
            }
        }

        public void LoadFromComStream(IStream stream) {
            if(stream == null) {
                throw new ArgumentNullException("stream");
            }
            using(var dstream=new DataStreamFromComStream(stream)) {
                this.LoadFromStream(dstream);
            }
        }

        /// <summary>
        /// The buffer is sized from stream.Length, so the stream must support Length. Reading
        /// starts at the current position and loops because a single Read may return fewer bytes
        /// than requested. It stops when the buffer is full or Read returns 0.
        /// </summary>
        public void LoadFromStream(Stream stream) {
            if(stream == null) {
                throw new ArgumentNullException("stream");
            }
            var bytes = new byte[stream.Length];
            int total = 0, read;
            while(total < bytes.Length && (read = stream.Read(bytes, total, bytes.Length - total)) > 0)
                total += read;
            this.Initialize(bytes, null);
        }

        #endregion "IPortalSolbedexResponse methods and properties"
    }
}
