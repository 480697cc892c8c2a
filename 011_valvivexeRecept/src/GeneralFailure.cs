/*
 * Represents a failed message exchange as a result whose IsSuccessful is false, and writes it as
 * XML. GeneralFailure keeps the processing state, the caught exception and the request parameters,
 * and writes them inside a Failure element. HttpFailure also writes the HTTP content type and raw
 * response body under Detail and HttpResponse. The caller chooses the outer element name, so
 * either failure can be placed inside a larger document.
 */
using System;
using System.Xml;
using valvivex.eRecept.IIOAsync;

namespace valvivex.eRecept
{
    /// <summary>
    /// Chyba v prutoku zpravy.
    /// </summary>
    /// <domainName>Tools</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GeneralFailure : IResult, IInterubleResult
    {
        protected State State;
        protected Exception Exception;
        protected readonly IParams input;

        public GeneralFailure(State state, IParams input, Exception e)
        {
            State = state;
            Exception = e;
            this.input = input;
        }

        // ---------------------------

        #region IResult Members

        public bool IsSuccessful => false;

        public virtual bool NeedFillFailMessage => false;

        /// <summary>
        /// The output is the caller's element, then Failure with a type attribute, then State, the
        /// exception, and Input. The type attribute takes the runtime type, so a subclass that
        /// doesn't replace this method still reports its own name.
        /// </summary>
        public virtual void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);

            w.WriteStartElement("Failure");
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            SuklToolbox.ExceptionToXml(Exception, w);
            input.ToXml("Input", w);
            w.WriteEndElement();

            w.WriteEndElement();
        }

        #endregion
    }

    /// <summary>
    /// Chyba v prutoku zpravy.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HttpFailure : GeneralFailure, IResult
    {
        protected string ContentType;
        protected byte[] Data;

        public HttpFailure(State state, Exception e, string contentType, byte[] data, Params input) : base(state, input, e)
        {
            ContentType = contentType;
            Data = data;
        }

        // ---------------------------

        #region IResult Members

        public new void ToXml(string elementName, XmlWriter w)
        {
            // This method hides the virtual base ToXml instead of overriding it, so a call through
            // a GeneralFailure reference writes the base output without Detail. Because the class
            // lists IResult again, calls through IResult reach this version.
            w.WriteStartElement(elementName);

            w.WriteStartElement("Failure");
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            SuklToolbox.ExceptionToXml(Exception, w);
            input.ToXml("Input", w);

            w.WriteStartElement("Detail");
            w.WriteStartElement("HttpResponse");
            w.WriteAttributeString("ContentType", ContentType);
            var enc = new System.Text.UTF8Encoding();
            w.WriteStartElement("RawResponse");
            // Data is decoded as UTF-8 whatever ContentType says, and a null Data leaves
            // RawResponse empty.
            if (!Equals(Data, null))
                w.WriteCData(enc.GetString(Data));
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();

            w.WriteEndElement();
        }

        #endregion
    }
}
