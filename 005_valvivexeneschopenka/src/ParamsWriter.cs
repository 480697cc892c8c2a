using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Zpráva pro posílání
    /// </summary>
    [ComVisible(false)]
    public class ParamsWriter : IParams, ISendingParams, IDisposable
    {
        /// <summary>
        /// Připojovaná zpráva
        /// </summary>
        public readonly CsszMessageCustom messageCustom;
        /// <summary>
        /// XML podání
        /// </summary>
        public readonly XmlDocument MessageXml;
        /// <summary>
        /// XML uživatele
        /// </summary>
        public readonly UserXml UserXml;
        public readonly CsszFunctionID functionId;
        /// <summary>
        /// <see cref="IServerIDInitializeDoc"/>
        /// </summary>
        public readonly IServerIDInitializeDoc InitializeXml;

        /// <summary>
        /// Only suppresses finalization. The referenced documents are not disposed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="functionId">Funkce</param>
        /// <param name="messageXml">XML Zpráva</param>
        /// <param name="userXml">XML Uživatel</param>
        /// <param name="initializeXml">Inicializační dokument</param>
        public ParamsWriter(CsszFunctionID functionId, XmlDocument messageXml, UserXml userXml, IServerIDInitializeDoc initializeXml)
        {
            this.MessageXml = messageXml;
            this.UserXml = userXml;
            this.functionId = functionId;
            this.InitializeXml = initializeXml;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="functionId">Funkce</param>
        /// <param name="csszMessage">Připojovaná zpráva</param>
        /// <param name="userXml">XML Uživatel</param>
        /// <param name="initializeXml">Inicializační dokument</param>
        public ParamsWriter(CsszFunctionID functionId, CsszMessageCustom csszMessage, UserXml userXml, IServerIDInitializeDoc initializeXml)
        {
            // csszMessage must not be null, because its xmlCsszMessage.xmlMessage is read right
            // away.
            this.messageCustom = csszMessage;
            this.MessageXml = csszMessage.xmlCsszMessage.xmlMessage;
            this.UserXml = userXml;
            this.functionId = functionId;
            this.InitializeXml = initializeXml;
        }

        /// <summary>
        /// Zapíše parametry do XML.
        /// </summary>
        /// <param name="elementName">Název elementu</param>
        /// <param name="w">XML Writer</param>
        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            // Writes elementName, then SoapHeader/SOAPAction with the function id, then the user
            // data as Body-raw, and last the message root wrapped in CsszMessageFactory.
            w.WriteStartElement(elementName);
            w.WriteStartElement("SoapHeader");
            w.WriteElementString("SOAPAction", functionId.ToString());
            w.WriteEndElement();
            UserXml.ToXml("Body-raw", w);
            if (MessageXml != null)
            {
                w.WriteStartElement("CsszMessageFactory");
                // A non-null MessageXml must have a root element.
                MessageXml.DocumentElement.WriteTo(w);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }
}
