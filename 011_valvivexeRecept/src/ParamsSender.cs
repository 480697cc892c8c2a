/*
 * Holds the input of a request that has not yet been turned into a message: the function id, the
 * message document, the user data and an initialization document. ToXml writes the runtime type
 * name, the message root or the text None, the user data and the function id. InitializeXml is not
 * written.
 */
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace valvivex.eRecept
{
    /// <summary>
    /// Parametry pro odeslani zpravy na SUKL.
    /// </summary>
    /// <domainName>Params</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ParamsSender : IParams, ISendingParams
    {
        public readonly XmlDocument MessageXml;
        public readonly UserXml UserXml;
        public readonly SuklApi functionId;        
        public readonly IServerIDInitializeDoc InitializeXml;

        public ParamsSender(SuklApi functionId, XmlDocument messageXml, UserXml userXml, IServerIDInitializeDoc initializeXml)
        {            
            MessageXml = messageXml;
            UserXml = userXml;
            this.functionId = functionId;            
            InitializeXml = initializeXml;
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", this.GetType().FullName);

            w.WriteStartElement("MessageXml");
            // A non-null MessageXml must have a root element, because DocumentElement is written
            // without a check.
            if (MessageXml == null)
                w.WriteString("None");
            else
                MessageXml.DocumentElement.WriteTo(w);
            w.WriteEndElement();

            UserXml.ToXml("UserXml", w);
            w.WriteElementString("FunctionId", functionId.ToString());
            w.WriteEndElement();
        }
    }
}
