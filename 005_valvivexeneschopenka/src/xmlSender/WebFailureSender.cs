/*
 * Failure result for a WebException that captures the server's response body and, when that body
 * is XML, embeds the SOAP body in the output. The constructor reads the response stream into Data.
 * ToXml either fills a supplied CsszResult or writes a fallback VALVIVEX block, then writes Input
 * and an Output element that holds the version and the response. XML responses are parsed, reduced
 * to the children of the SOAP Body and usually stripped of namespaces, while other content goes in
 * as UTF-8 CDATA.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using CSSZ.Helpers.Extensions;
using valvivex.eNeschopenka;

namespace valvivex.eNeschopenka.xmlSender
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WebFailureSender : GeneralFailureSender
    {
        protected string ContentType { get; set; }
        protected byte[] Data { get; set; }

        public WebFailureSender(State state, SenderParams input, WebException e)
            : base(state, input, e)
        {
            // Without a response, ContentType and Data stay null and the XML branch below is
            // skipped.
            if (e.Response != null)
            {
                ContentType = e.Response.ContentType;
                using (MemoryStream msResponse = new MemoryStream())
                {
                    using (Stream src = e.Response.GetResponseStream())
                    {
                        // The response stream is copied through an 8 KB buffer into memory and
                        // then kept as a byte array.
                        byte[] buffer = new byte[8 * 1024];
                        CsszToolbox.Copy(src, msResponse, buffer);
                        Data = msResponse.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the base property; callers that go through the base type or the interface
        /// also see true.
        /// </summary>
        public override bool NeedFillFailMessage
        {
            get { return true; }
        }

        public override void ToXml(string elementName, XmlWriter w)
        {
            this.ToXml(elementName, w, null);
        }

        public override void ToXml(string elementName, XmlWriter w, CsszResult result)
        {
            w.WriteStartElement(elementName);
            if (result != null)
            {
                result.HttpStatusCssz = "Failure";
                // A message containing "(500)" gives code 500, and any other message, for example
                // one with "(403)", gives 404.
                if (Exception.Message.Contains("(500)")) result.HttpStatusCsszCode = "500";
                else result.HttpStatusCsszCode = "404";
                result.HttpStatusCsszState = State.ToString();
                result.HttpStatusCsszException = Exception;
                result.ToXml("VALVIVEX", w, null);
            }
            else
            {
                w.WriteStartElement("VALVIVEX");
                w.WriteStartElement("CSSZ");
                w.WriteElementString("HttpStatusCode", "Failure");
                w.WriteEndElement();
                w.WriteElementString("State", State.ToString());

                if (Exception != null)
                {
                    w.WriteElementString("Message", Exception.Message.ToString());
                }
                w.WriteEndElement(); // VALVIVEX
            }

            input.ToXml("Input", w);

            w.WriteStartElement("Output");
            w.WriteAttributeString("ContentType", ContentType);

            // The version from the input is written first inside Output.
            w.WriteElementString("Verze", input.Version);

            // ToLower makes the match case-insensitive, so "Text/XML; charset=utf-8" also
            // qualifies. ContentType is set only when a response exists, so Data is filled here.
            if (ContentType != null && ContentType.ToLower().StartsWith("text/xml"))
            {
                w.WriteStartElement("RawData");
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                using (MemoryStream ms = new MemoryStream(Data.Length))
                {
                    ms.Write(Data, 0, Data.Length);
                    ms.Position = 0;
                    using (XmlReader xr = XmlReader.Create(ms))
                    {
                        doc.Load(xr);
                    }
                }

                // The XPath below uses the soapenv prefix, which this manager must map or the
                // query throws.
                XmlNamespaceManager nsmrg = new NamespaceManagerBuilder().Create(doc.NameTable, null as CsszSoapFaktory);
                XmlNode soapNode = doc.SelectSingleNode("/soapenv:Envelope/soapenv:Body", nsmrg);
                if (soapNode == null)
                {
                    // Non-SOAP XML falls back to the document node, so all its top-level nodes are
                    // copied.
                    soapNode = doc.SelectSingleNode("/");
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter innerWriter = XmlWriter.Create(ms))
                    {
                        foreach (XmlNode child in soapNode.ChildNodes)
                        {
                            child.WriteTo(innerWriter);
                        }
                        // Closing flushes the writer before the stream is rewound for reading.
                        innerWriter.Close();
                        ms.Position = 0;
                    }
                    // The copied nodes are reloaded as an XElement so namespaces can be removed
                    // before writing to w.
                    XElement root = XElement.Load(ms);
                    // Namespaces are kept only when Core exists and its AisType is "DENTIST".
                    if (Globals.Core == null || Globals.Core?.AisType != "DENTIST")
                    {
                        XmlTool.RemoveAllNamespaces(root);
                    }
                    root.WriteTo(w);
                }

                w.WriteEndElement();
            }
            else
            {
                UTF8Encoding utf8 = new UTF8Encoding();
                w.WriteStartElement("RawResponse");

                if (Data != null)
                {
                    w.WriteCData(utf8.GetString(Data));
                }

                w.WriteEndElement(); // RawResponse
            }

            w.WriteEndElement(); // Output

            w.WriteEndElement();
        }

    }
}
