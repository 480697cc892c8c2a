/*
 * Writes one combined result element for a send operation. It contains an optional VALVIVEX part
 * from the CsszResult, then the input parameters under Input, then the sender's output under
 * Output, in that order.
 */
using valvivex.eNeschopenka.xmlSender;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka {

    [ComVisible(false)]
    public class CsszSenderResult : IResult, IInterubleResult, IDisposable {

        #region properties

        protected IParams Input;
        protected ResultSender XmlResult { get; set; }
        /// <summary>
        /// Through IInterubleResult this result reports success and no fail message to fill,
        /// whatever the actual outcome.
        /// </summary>
        bool IInterubleResult.IsSuccessful { get { return true; } }
        bool IInterubleResult.NeedFillFailMessage { get { return false; } }

        #endregion properties

        #region constructor

        public CsszSenderResult(IParams input, ResultSender xmlResult) {
            this.XmlResult = xmlResult;
            this.Input = input;
        }
        #endregion constructor

        #region interface ImplementationMethod

        public void ToXml(string elementName, XmlWriter w, CsszResult result) {
            w.WriteStartElement(elementName);

            if (result != null) {
                // The result writes its own content under the VALVIVEX element.
                result.ToXml("VALVIVEX", w, result);
            }

            Input.ToXml("Input", w);
            XmlResult.ToXml("Output", w, result);

            w.WriteEndElement();
        }
        /// <summary>
        /// Without a CsszResult the VALVIVEX part is omitted, and the output writer receives null.
        /// </summary>
        public void ToXml(string elementName, XmlWriter w) {
            ToXml(elementName, w, null);
        }

        /// <summary>
        /// After Dispose both members are cleared, so ToXml can no longer be called.
        /// </summary>
        public void Dispose() {
            XmlResult.FreeAndNull();
            Input = null;
        }
        #endregion interface ImplementationMethod
    }
}
