/*
 * Wraps a successful response document together with the parameters that produced it. ToXml finds
 * the SOAP Body, or else a root named result, writes the input parameters, then copies the body
 * content under Response with every namespace removed. Dispose empties the document and drops the
 * input, after which ToXml finds no body and throws.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.eRecept
{
    /// <summary>
    /// Odpoved ze SUKLu.
    /// </summary>
    /// <domainName>XmlResult</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Result : IResult, IInterubleResult, IDisposable
    {
        protected Params Input;
        public XmlDocument XmlDocument { get; protected set; }

        public Result(Params input, XmlDocument xmlDocument)
        {
            Input = input;
            XmlDocument = xmlDocument;
        }

        #region IDisposable Members

        public void Dispose()
        {
            TraceHelper.WriteLine(null, "+", "XmlSender.Result.Dispose");
            XmlDocument?.RemoveAll();
            Input = null;
            TraceHelper.WriteLine(null, "-", "XmlSender.Result.Dispose");
        }

        #endregion

        #region IResult Members

        public bool IsSuccessful => true;

        public bool NeedFillFailMessage => false;

        public void ToXml(string elementName, XmlWriter w)
        {
            TraceHelper.WriteLine(null, "+", "XmlSender.ToXml");
            var nsmgr = new XmlNamespaceManager(XmlDocument.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");

            // The soapenv prefix is bound to the SOAP 1.1 envelope namespace, so an envelope in
            // another namespace falls through to the result lookup.
            XmlNode body = XmlDocument.SelectSingleNode("/soapenv:Envelope/soapenv:Body", nsmgr);
            if (Equals(body, null)) body = XmlDocument.SelectSingleNode("result");
            if (Equals(body, null))
                throw new NullReferenceException("SUKL vrátil prázdný element /soapenv:Envelope/soapenv:Body.");

            TraceHelper.WriteLine(null, "", "XmlSender.ToXml", "write input");
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            Input.ToXml("Input", w);

            w.WriteStartElement("Response");
            TraceHelper.WriteLine(null, "", "XmlSender.ToXml", "write response");
            // Body children are serialized to a stream and reloaded as an XElement so that
            // RemoveAllNamespaces can work on them. The writer uses document conformance, so the
            // body must hold exactly one element child: with none, Load fails, and with a second,
            // the writer throws.
            using (var ms = new MemoryStream())
            {
                using (var xw = XmlWriter.Create(ms))
                {
                    foreach (XmlNode node in body.ChildNodes)
                        node.WriteTo(xw);
                    xw.Close();
                    // Rewinding is needed because Load reads from the current position, and the
                    // writes left it at the end.
                    ms.Position = 0;
                }

                XElement el = XElement.Load(ms);
                XmlTool.RemoveAllNamespaces(el);
                el.WriteTo(w);
                el.RemoveAll();
            }
            w.WriteEndElement();

            w.WriteEndElement();
            TraceHelper.WriteLine(null, "-", "XmlSender.ToXml");
        }

        #endregion
    }
}
