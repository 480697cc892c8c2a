/*
 * A failed result for an HTTP error: IsSuccessful and NeedFillFailMessage are fixed at false, and
 * both ToXml overloads are handed unchanged to the wrapped HttpFailureSender, which does the
 * actual writing.
 */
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
    public class XmlHttpFailure : IResult, IInterubleResult
    {
        protected State State;
        /// <summary>
        /// Set only in the constructor and read by both ToXml overloads, so a null sender there
        /// makes ToXml throw NullReferenceException.
        /// </summary>
        protected readonly valvivex.eNeschopenka.xmlSender.HttpFailureSender Failure;

        public XmlHttpFailure(State state, valvivex.eNeschopenka.xmlSender.HttpFailureSender failure)
        {
            this.State = state;
            Failure = failure;
        }
        public bool IsSuccessful
        {
            get { return false; }
        }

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
