/*
 * A failed result for a web error that wraps a WebFailureSender. IsSuccessful is fixed at false,
 * but unlike the other failure results NeedFillFailMessage comes from the sender. Both ToXml
 * overloads are forwarded unchanged.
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
    public class XmlWebFailure : IResult, IInterubleResult
    {
        protected State State;
        protected valvivex.eNeschopenka.xmlSender.WebFailureSender Failure;

        public XmlWebFailure(State state, valvivex.eNeschopenka.xmlSender.WebFailureSender failure)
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
            get
            {
                // The value is read from the sender on each access, so it follows the sender's
                // current value rather than a copy taken at construction.
                return Failure.NeedFillFailMessage;
            }
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            Failure.ToXml(elementName, w);
        }
        public void ToXml(string elementName, XmlWriter w, CsszResult result)
        {
            Failure.ToXml(elementName, w, result);
        }
    }
}
