/*
 * Wraps a response document as a successful result and writes its root element unchanged, inside
 * an element that carries the runtime type name. The input parameters are kept but never written.
 */
using System.Xml;
using valvivex.eRecept.IIOAsync;

namespace valvivex.eRecept
{
    /// <summary>
    /// Vystavovaci seznam.
    /// </summary>
    /// <domainName>Result</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ResultNacteniReceptu : IResult, IInterubleResult
    {
        protected XmlDocument XmlDocResult;
        protected IParams Input;
        
        public ResultNacteniReceptu(IParams input, XmlDocument xmlDocResult)
        {            
            XmlDocResult = xmlDocResult;
            Input = input;
        }

        // -----------

        #region IResult Members

        bool IInterubleResult.IsSuccessful => true;

        /// <summary>
        /// Like IsSuccessful above, this is an explicit IInterubleResult member and is visible only
        /// through that interface type.
        /// </summary>
        bool IInterubleResult.NeedFillFailMessage => false;

        public void ToXml(string elementName, XmlWriter w)
        {            
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", this.GetType().FullName);
            XmlDocResult.DocumentElement.WriteTo(w);
            w.WriteEndElement();
        }

        #endregion
    }
}
