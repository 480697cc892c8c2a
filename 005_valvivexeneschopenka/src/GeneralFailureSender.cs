/*
 * Two failure results whose IsSuccessful and NeedFillFailMessage are both fixed at false.
 * GeneralFailure is a CsszException built from an exception, a State and the ParamsWriter input.
 * Its ToXml writes, inside the caller-named element, a VALVIVEX block and then an Input element.
 * The VALVIVEX block is either delegated to a supplied CsszResult or written directly.
 * XmlGeneralFailure holds an xmlSender.GeneralFailureSender and forwards both ToXml overloads to
 * it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using valvivex.eNeschopenka;
using valvivex.eneschopenka.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class GeneralFailure : CsszException, IResult, IInterubleResult
    {
        public State State { get; private set; }
        protected System.Exception Exception;
        public ParamsWriter input {  get; private set; }

        /// <summary>
        /// The exception goes both to the CsssException base and to the Exception field, and ToXml
        /// reads its Message and StackTrace from that field; the method argument is not stored.
        /// </summary>
        public GeneralFailure(State state, ParamsWriter input, Exception e, System.Reflection.MethodBase method) : base(e)
        {
            State = state;
            Exception = e;
            this.input = input;
        }
        public bool IsSuccessful
        {
            get { return false; }
        }

        public bool NeedFillFailMessage
        {
            get { return false; }
        }

        /// <summary>
        /// When a CsszResult is given, the failure details are copied onto it and it writes the
        /// VALVIVEX block, so the caller's result object is changed. Without one, a minimal
        /// VALVIVEX block is written here instead.
        /// </summary>
        public void ToXml(string elementName, System.Xml.XmlWriter w, CsszResult result)
        {
            w.WriteStartElement(elementName);

            if (result != null)
            {
                result.HttpStatusCssz = "Failure";
                // The text is a fixed message, then "\n", then Environment.NewLine, then the
                // exception message, so there are two line breaks before the exception text.
                result.HttpStatusCsszMessage = "Zkontrolujte, prosím, své připojení na internet.\n" + Environment.NewLine + Exception.Message;
                result.HttpStatusCsszException = this.Exception;
                result.HttpStatusCsszState = this.State.ToString();

                // Passing null as the result here leaves the CsszResult to write its own content
                // under the VALVIVEX name.
                result.ToXml("VALVIVEX", w, null);
            }

            else
            {
                // The fallback block holds CSSZ with HttpStatusCode "Failure", then State. It
                // holds Message and Stack only when an exception exists, and Stack is skipped when
                // StackTrace is null.
                w.WriteStartElement("VALVIVEX");
                w.WriteStartElement("CSSZ");
                w.WriteElementString("HttpStatusCode", "Failure");
                w.WriteEndElement();
                w.WriteElementString("State", this.State.ToString());
                if (Exception != null)
                {
                    w.WriteElementString("Message", Exception.Message.ToString());
                    if (Exception.StackTrace != null)
                        w.WriteElementString("Stack", Exception.StackTrace.ToString());
                }
                w.WriteEndElement();
            }
             
            // Input is written in both branches, after VALVIVEX, so both end up inside the outer
            // element; it relies on input being non-null.
            input.ToXml("Input", w);
            w.WriteEndElement();
        }

        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            // A null result always takes the fallback branch that writes the VALVIVEX block
            // directly.
            ToXml(elementName, w, null);
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class XmlGeneralFailure : IResult, IInterubleResult
    {
        protected State State;
        protected valvivex.eNeschopenka.xmlSender.GeneralFailureSender Failure;

        public XmlGeneralFailure(State state, valvivex.eNeschopenka.xmlSender.GeneralFailureSender failure)
        {
            State = state;
            Failure = failure;
        }
        public bool IsSuccessful { get { return false; } }

        public bool NeedFillFailMessage
        {
            get { return false; }
        }

        public void ToXml(string elementName, XmlWriter w, CsszResult result)
        {
            Failure.ToXml(elementName, w, result);

        }

        public void ToXml(string elementName, XmlWriter w)
        {
            Failure.ToXml(elementName, w);
        }
    }
}
