/*
 * Wraps a failure XML document that the web side has already filled, so it can be returned as a
 * result. The constructor sets the "type" attribute of /Result/Cssz/Exception/Message, when that
 * attribute exists, to this class's full name. Both ToXml overloads write the document's root
 * element unchanged.
 */
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    internal class XmlWebFailureFilled : IResult, IInterubleResult
    {
        protected State State;
        protected XmlDocument XmlDocFailure;

        public XmlWebFailureFilled(State state, XmlDocument xmlDocFailure)
        {
            State = state;
            XmlDocFailure = xmlDocFailure;
            // An absolute path, so the root element must be Result; any other root leaves the
            // document unchanged.
            XmlNode messageNode = XmlDocFailure.SelectSingleNode("/Result/Cssz/Exception/Message");
            if (messageNode != null)
            {
                var type = (XmlAttribute)messageNode.Attributes.GetNamedItem("type");
                if (type != null)
                {
                    type.InnerText = GetType().FullName;
                }
            }
        }

        public bool IsSuccessful
        {
            get { return false; }
        }

        public bool NeedFillFailMessage
        {
            // False because the failure message is already present in the wrapped document.
            get { return false; }
        }

        public void ToXml(string elementName, XmlWriter w, CsszResult r)
        {
            ToXml(elementName, w);
        }

        /// <summary>
        /// Another element that could be inserted instead of element, e.g. fault message
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="w"></param>
        public void ToXml(string elementName, XmlWriter w)
        {
            // elementName is ignored; the stored root, with its own name, is written instead.
            XmlDocFailure.DocumentElement.WriteTo(w);
        }
    }
}
