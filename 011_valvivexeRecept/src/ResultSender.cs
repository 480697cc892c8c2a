/*
 * Pairs the sending parameters with the parsed server Result and writes both. The input goes under
 * Input first. The Result's own output then goes under Success, which again holds that Result's
 * own parameters and its namespace-free response body.
 */
using System.Xml;
using valvivex.eRecept.IIOAsync;

namespace valvivex.eRecept
{
    /// <summary>
    /// Odpoved ze SUKLu.
    /// </summary>
    /// <domainName>Result</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ResultSender : IResult, IInterubleResult
    {
        public Result XmlResult;
        protected IParams Input;
        
        public ResultSender(IParams input, Result xmlResult)
        {            
            XmlResult = xmlResult;
            Input = input;
        }

        // -----------

        #region IResult Members

        bool IInterubleResult.IsSuccessful => true;

        bool IInterubleResult.NeedFillFailMessage => false;

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", this.GetType().FullName);
            Input.ToXml("Input", w);
            XmlResult.ToXml("Success", w);
            w.WriteEndElement();
        }

        #endregion
    }
}
