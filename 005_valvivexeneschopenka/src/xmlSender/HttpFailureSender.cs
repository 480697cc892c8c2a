/*
 * Failure result for an HTTP send that also keeps the response content type and raw body. Its
 * ToXml writes a Failure element with the runtime type name, state, exception, input and the body
 * as CDATA. The three-argument ToXml is not overridden, so calls that pass a CsszResult use the
 * base layout.
 */
using System;
using System.Xml;
using CSSZ.Helpers.Extensions;
using valvivex.eNeschopenka;
using System.Text;

namespace valvivex.eNeschopenka.xmlSender
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HttpFailureSender : GeneralFailureSender
    {
        protected string ContentType { get; set; }
        protected byte[] Data { get; set; }

        public HttpFailureSender(State state, Exception e, string contentType, byte[] data, SenderParams input)
            : base(state, input, e)
        {
            ContentType = contentType;
            Data = data;
        }

        /// <summary>
        /// This overrides the base method, so a call through a
        /// GeneralFailureSender or interface reference runs this output.
        /// </summary>
        public override void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);

            w.WriteStartElement("Failure");
            // GetType gives the actual subclass name when a derived type calls this.
            w.WriteAttributeString("type", GetType().FullName);

            w.WriteElementString("State", State.ToString());
            Exception.ExceptionToXml(w);

            input.ToXml("Input", w);

            w.WriteStartElement("Detail");
            w.WriteStartElement("HttpResponse");
            w.WriteAttributeString("ContentType", ContentType);
            UTF8Encoding utf8 = new UTF8Encoding();
            w.WriteStartElement("RawResponse");

            if (Data != null)
            {
                // The body is decoded as UTF-8 whatever ContentType says, and a null Data leaves
                // RawResponse empty.
                w.WriteCData(utf8.GetString(Data));
            }

            w.WriteEndElement(); // RawResponse
            w.WriteEndElement(); // HttpResponse

            w.WriteEndElement(); // Detail

            w.WriteEndElement(); // Failure
            w.WriteEndElement();
        }
    }
}
