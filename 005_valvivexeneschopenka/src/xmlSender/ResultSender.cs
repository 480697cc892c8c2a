/*
 * Wraps the raw bytes and content type of a successful server reply and writes them into an XML
 * result. The content type goes in as an attribute, followed by the XSD version and the SOAP body
 * payload under RawData.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.eNeschopenka.xmlSender
{
    /// <summary>
    /// Úspěšná odpověď serveru: tělo SOAP odpovědi se zapíše do Output/RawData (bez jmenných prostorů, kromě DENTIST)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ResultSender : IResult, IInterubleResult, IDisposable
    {
        protected SenderParams input;
        protected string ContentType { get; set; }
        protected byte[] Data { get; set; }

        public ResultSender(SenderParams input, string contentType, byte[] data)
        {
            this.input = input;
            ContentType = contentType;
            Data = data;
        }

        public bool IsSuccessful { get { return true; } }

        public bool NeedFillFailMessage { get { return false; } }

        public void ToXml(string elementName, XmlWriter w)
        {
            ToXml(elementName, w, null);
        }

        public void ToXml(string elementName, XmlWriter w, CsszResult result)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("ContentType", ContentType);
            w.WriteElementString("Verze", input.Version);
            w.WriteStartElement("RawData");
            // DTD processing is prohibited and no resolver is set, so a reply that carries a DTD
            // throws instead of being expanded.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            using (MemoryStream ms = new MemoryStream(Data))
            using (XmlReader xr = XmlReader.Create(ms, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                doc.Load(xr);
            // Takes the first child of Body inside Envelope by local name, whatever the SOAP
            // namespace; a reply that is not an envelope is written whole.
            XmlNode body = doc.SelectSingleNode("/*[local-name()='Envelope']/*[local-name()='Body']/*") ?? doc.DocumentElement;
            XElement root = XElement.Parse(body.OuterXml);
            // With no Core set, or with any AisType other than DENTIST, namespaces are stripped;
            // only DENTIST keeps them.
            if (Globals.Core == null || Globals.Core?.AisType != "DENTIST")
            {
                XmlTool.RemoveAllNamespaces(root);
            }
            root.WriteTo(w);
            w.WriteEndElement(); // RawData
            w.WriteEndElement();
        }

        /// <summary>
        /// After this call, ToXml throws because the MemoryStream receives null data, so call it
        /// only once the result has been written.
        /// </summary>
        public void FreeAndNull()
        {
            Data = null;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
