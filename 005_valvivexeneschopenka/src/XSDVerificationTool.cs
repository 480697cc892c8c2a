/*
 * Validates an XML stream against XSD schemas embedded as assembly resources and collects the
 * findings instead of stopping at the first error. Validate creates a tool instance and builds
 * reader settings through UpdateXmlSettings, which wires the instance's handler. It then loads the
 * document through the validating reader and returns the queued items with the parsed document.
 * One instance accumulates every event raised while its settings are in use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace valvivex.eNeschopenka
{
    public class XsdVerificationTool
    {
        /// <summary>
        /// Events are queued in the order the reader raised them.
        /// </summary>
        private readonly Queue<XsdVerificationItem> validationResult = new Queue<XsdVerificationItem>();

        public static IEnumerable<XsdVerificationItem> Validate(System.IO.Stream input, out XmlDocument doc)
        {
            XsdVerificationTool tool = new XsdVerificationTool(); //позволяет получить проверенный документ
            XmlReaderSettings booksSettings = new XmlReaderSettings();
            UpdateXmlSettings(booksSettings, tool);

            // The input is loaded only through this validating reader, so every node is checked
            // while the document is built.
            XmlReader reader = XmlReader.Create(input, booksSettings);
            XmlDocument document = new XmlDocument();
            // The document's resolver is nulled so loading does not fetch external resources.
            document.XmlResolver = null;
            document.Load(reader);
            doc = document;
            // Returns the live queue; it fills during document.Load, before this line is reached.
            return tool.ValidationResult;
        }

        /// <summary>
        /// Adds all embedded schemas to the given settings and attaches the tool's handler. A
        /// resource name that is not embedded gives a null stream, which makes XmlReader.Create
        /// throw.
        /// </summary>
        public static void UpdateXmlSettings(XmlReaderSettings booksSettings, XsdVerificationTool tool)
        {
            XmlReader xsdSignatureReader =
                XmlReader.Create(
                    Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream("valvivex.eNeschopenka.xsd.xmldsig-core-schema.xsd"));
            XmlReader xsdBaseTypesReader =
                XmlReader.Create(
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("valvivex.eNeschopenka.xsd.baseTypes.xsd"));
            XmlReader xsdIkrBaseTypesReader =
                XmlReader.Create(
                    Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream("valvivex.eNeschopenka.xsd.ikr.xsd.IkrBaseTypes.xsd"));
            XmlReader xsdIkrCommonMessageTypesReader =
                    XmlReader.Create(
                        Assembly.GetExecutingAssembly()
                            .GetManifestResourceStream("valvivex.eNeschopenka.xsd.ikr.xsd.IkrCommonMessageTypes.xsd"));
            XmlReader xsdDpnMessagesReader =
                XmlReader.Create(
                    Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream("valvivex.eNeschopenka.xsd.dpn.xsd.IkreDpnMessages.xsd"));
            XmlReader xsdIkrDpnMessageTypesReader =
                   XmlReader.Create(
                       Assembly.GetExecutingAssembly()
                           .GetManifestResourceStream("valvivex.eNeschopenka.xsd.ikr.xsd.IkrDpnMessageTypes.xsd"));
            XmlReader xsdDpnPripravPodaniReader =
                XmlReader.Create(
                    Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream("valvivex.eNeschopenka.xsd.dpn.xsd.IkreDpnPripravPodani-v1.xsd"));

            //объекты XmlReader содержат как схемы так и namespace
            booksSettings.Schemas.Add("http://www.w3.org/2000/09/xmldsig#", xsdSignatureReader);
            booksSettings.Schemas.Add("http://schemas.cssz.cz/baseTypes", xsdBaseTypesReader);
            booksSettings.Schemas.Add("urn:cz:isvs:cssz:schemas:IkrBaseTypes:v1", xsdIkrBaseTypesReader);
            // Two schema files share the IkrMessageTypes namespace; both are added under it so the
            // set holds their combined types.
            booksSettings.Schemas.Add("urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", xsdIkrDpnMessageTypesReader);
            booksSettings.Schemas.Add("urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", xsdIkrCommonMessageTypesReader);
            booksSettings.Schemas.Add("urn:cz:isvs:cssz:schemas:IkreDpnMessages:v1", xsdDpnMessagesReader);
            booksSettings.Schemas.Add("urn:cz:isvs:cssz:schemas:IkreDpnPripravPodani:v1", xsdDpnPripravPodaniReader);

            booksSettings.ValidationType = ValidationType.Schema; //задаем режим проверки определенный схемой
            // With a handler attached, schema errors and warnings go to the queue and loading
            // continues; without it, errors would throw from the reader.
            booksSettings.ValidationEventHandler += tool.ValidationEventHandler;
            // A null resolver keeps the validating reader from fetching DTDs or schema locations
            // named inside the input.
            booksSettings.XmlResolver = null;
        }

        /// <summary>
        /// Результат последней проверки
        /// </summary>
        public IEnumerable<XsdVerificationItem> ValidationResult
        {
            get { return validationResult; }
        }

        /// <summary>
        /// Records one validation event. The node name comes from the reader when the sender is an
        /// XmlReader, for example "Pacient" for an error on that element; otherwise it stays empty.
        /// </summary>
        public void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            string nodeName = "";
            XmlReader reader = sender as XmlReader;

            if (reader != null)
            {
                nodeName = reader.Name;
            }

            validationResult.Enqueue(new XsdVerificationItem(e.Severity, e.Message, e.Exception, nodeName));
        }
    }
}
