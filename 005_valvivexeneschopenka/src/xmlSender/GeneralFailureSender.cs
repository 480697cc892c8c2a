/*
 * Represents a failed send as a result that always reports failure and serializes itself to XML.
 * The constructor captures the state, exception and sender parameters. Both ToXml overloads emit
 * an element that wraps a status block and the Input element, and the two-argument overload
 * delegates with a null result. Subclasses override ToXml and NeedFillFailMessage to add response
 * details.
 */
using System;
using System.Xml;
using CSSZ.Helpers.Extensions;
using valvivex.eNeschopenka;

namespace valvivex.eNeschopenka.xmlSender
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GeneralFailureSender : IResult, IInterubleResult
    {
        protected Exception Exception;
        protected SenderParams input;

        protected State State;

        public GeneralFailureSender(State state, SenderParams input, Exception e)
        {
            State = state;
            Exception = e;
            this.input = input;
        }

        public bool IsSuccessful
        {
            get { return false; }
        }

        public virtual bool NeedFillFailMessage => false;

        /// <summary>
        /// When result is given, its status fields are overwritten and it writes the VALVIVEX
        /// element; otherwise a minimal VALVIVEX block is written by hand. Input is always appended
        /// after it.
        /// </summary>
        public virtual void ToXml(string elementName, XmlWriter w, CsszResult result)
        {
            w.WriteStartElement(elementName);

            if (result != null)
            {
                // This branch reads Exception.Message without a null check, so it needs a non-null
                // exception.
                result.HttpStatusCssz = "Failure";
                result.HttpStatusCsszMessage = "Zkontrolujte, prosím, své připojení na internet." +
                        System.Environment.NewLine + Exception.Message;
                result.HttpStatusCsszException = Exception;
                // The state written here is always WebFailure and the code is always 404, whatever
                // State holds.
                result.HttpStatusCsszState = valvivex.eNeschopenka.State.WebFailure.ToString();
                result.HttpStatusCsszCode = "404";
                result.ToXml("VALVIVEX", w);
            }
            else
            {
                w.WriteStartElement("VALVIVEX");
                w.WriteStartElement("CSSZ");
                w.WriteElementString("HttpStatusCode", "Failure");
                w.WriteEndElement();
                w.WriteElementString("State", State.ToString());

                // Only the fallback branch uses State and tolerates a null exception, in which
                // case it omits Message and Stack.
                if (Exception != null)
                {
                    w.WriteElementString("Message", Exception.Message.ToString());
                    if (Exception.StackTrace != null)
                    {
                        w.WriteElementString("Stack", Exception.StackTrace.ToString());
                    }
                }

                w.WriteEndElement();
            }

            // Input is dereferenced unconditionally, so the constructor's input must not be null.
            input.ToXml("Input", w);

            w.WriteEndElement();
        }

        public virtual void ToXml(string elementName, XmlWriter w)
        {
            this.ToXml(elementName, w, null);
        }
    }
}
