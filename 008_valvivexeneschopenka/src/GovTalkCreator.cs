/*
 * Builds GovTalk envelope documents that carry a CSSZ message. CreateNasty creates the skeleton:
 * EnvelopeVersion, a Header with MessageDetails, and GovTalkDetails with an empty Keys element and
 * a TimestampVersion flag. Create extends that skeleton with a Body holding the CSSZ Message,
 * whose Header carries the base64 signature and Vendor and whose Body carries the base64 payload.
 * Create also adds an optional sender email and a vars key. It depends on the skeleton's Header
 * and Keys elements, so it must build on CreateNasty's output. The two parameter classes are
 * read-only holders filled in their constructors.
 */
namespace valvivex.eneschopenka
{
    using System;
    using System.Xml;

    /// <summary>
    /// Input for Create. The payload bytes are written as-is, so they must already be
    /// gzip-compressed and encrypted to match the attributes Create sets.
    /// </summary>
    public class GovTalkCreatorSignParams
    {
        public readonly GovTalkCreatorParams Common;
        public readonly byte[] CsszMessageComressedEncrypted;
        public readonly byte[] CsszMessageSignature;
        public readonly string ProductName;
        public readonly string Version;
        public readonly string Email;
        public readonly string Vars;

        public GovTalkCreatorSignParams(string qualifier, string function, string correlationID, byte[] csszMessage, byte[] csszMessageSignature, 
            string productName, string version, string email, string vars)
        {
            // The first three arguments are grouped into the GovTalkCreatorParams passed to
            // CreateNasty.
            this.Common = new GovTalkCreatorParams(qualifier, function, correlationID);
            this.CsszMessageComressedEncrypted = csszMessage;
            this.CsszMessageSignature = csszMessageSignature;
            this.ProductName = productName;
            this.Version = version;
            this.Email = email;
            this.Vars = vars;
        }
    }
    
    /// <summary>
    /// Values written into the GovTalk MessageDetails: Qualifier, Function and CorrelationID.
    /// </summary>
    public class GovTalkCreatorParams
    {
        public readonly string Qualifier;
        public readonly string Function;
        public readonly string CorrelationID;

        public GovTalkCreatorParams(string qualifier, string function, string correlationID)
        {
            this.Qualifier = qualifier;
            this.Function = function;
            this.CorrelationID = correlationID;
        }
    }

    public class GovTalkCreator
    {
        public static XmlDocument Create(GovTalkCreatorSignParams p)
        {
            XmlDocument document = GovTalkCreator.CreateNasty(p.Common);
            
            // Body is appended after GovTalkDetails, which gives the element order
            // EnvelopeVersion, Header, GovTalkDetails, Body. messageBody is the CSSZ Message
            // element inside it, not a Body element.
            XmlElement messageBody = (XmlElement)((XmlElement)document.DocumentElement.AppendChild(document.CreateElement("Body", @"http://www.govtalk.gov.uk/CM/envelope"))).AppendChild(document.CreateElement("Message", @"http://www.cssz.cz/XMLSchema/envelope"));
            messageBody.SetAttribute("version", @"1.2");
            messageBody.SetAttribute("eType", @"HPN10");

            // messageNode is the CSSZ Header that later receives Signature and then Vendor, in
            // that order.
            XmlElement messageNode = (XmlElement)messageBody.AppendChild(document.CreateElement("Header", @"http://www.cssz.cz/XMLSchema/envelope"));

            // A null or empty email adds nothing; otherwise SenderDetails/EmailAddress goes after
            // MessageDetails in the GovTalk Header.
            if (p.Email != null && p.Email.Length > 0)
            {
                XmlElement emailNode = (XmlElement)((XmlElement)document.DocumentElement["Header", @"http://www.govtalk.gov.uk/CM/envelope"].AppendChild(document.CreateElement("SenderDetails", @"http://www.govtalk.gov.uk/CM/envelope"))).AppendChild(document.CreateElement("EmailAddress", @"http://www.govtalk.gov.uk/CM/envelope"));
                emailNode.InnerText = p.Email;
            }

            // [#84193] JS: lib je nastaveno 'new ActiveXObject("emessage.sms.starter");' nezapisuje vars nastaveni
            if(!String.IsNullOrWhiteSpace(p.Vars))
            {
                XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
                ns.AddNamespace("env", "http://www.govtalk.gov.uk/CM/envelope");
                // Keys exists only because CreateNasty created it; a whitespace-only Vars adds no
                // key.
                XmlNode keys = document.SelectSingleNode("/env:GovTalkMessage/env:GovTalkDetails/env:Keys", ns);
                XmlElement key = document.CreateElement("Key", @"http://www.govtalk.gov.uk/CM/envelope");
                keys.AppendChild(key);
                key.InnerText = p.Vars;
                key.SetAttribute("Type", "vars");
            }

            XmlElement signatureNode = (XmlElement)messageNode.AppendChild(document.CreateElement("Signature", @"http://www.cssz.cz/XMLSchema/envelope"));
            signatureNode.SetAttribute("dt", "urn:schemas-microsoft-com:datatypes", "bin.base64");

            // A null signature makes ToBase64String throw, so a signature is always required.
            string signatureBase64 = Convert.ToBase64String(p.CsszMessageSignature);
            signatureNode.InnerText = signatureBase64;
            XmlElement vendorNode = (XmlElement)messageNode.AppendChild(document.CreateElement("Vendor", @"http://www.cssz.cz/XMLSchema/envelope"));

            vendorNode.SetAttribute("productName", p.ProductName);
            vendorNode.SetAttribute("version", p.Version);
            XmlElement dataNode = (XmlElement)messageBody.AppendChild(document.CreateElement("Body", @"http://www.cssz.cz/XMLSchema/envelope"));
            dataNode.SetAttribute("encrypted", "yes");
            dataNode.SetAttribute("contentEncoding", "gzip");
            dataNode.SetAttribute("dt", "urn:schemas-microsoft-com:datatypes", "bin.base64");

            string signedContentBase64 = Convert.ToBase64String(p.CsszMessageComressedEncrypted);
            dataNode.InnerText = signedContentBase64;

            return document;
        }

        /// <summary>
        /// Every element is created in the GovTalk envelope namespace; Class is fixed to CSSZ_HPN
        /// and the three message details come from p.
        /// </summary>
        public static XmlDocument CreateNasty(GovTalkCreatorParams p)
        {
            XmlDocument messageCssz = new XmlDocument();
            messageCssz.XmlResolver = null;

            XmlElement root = (XmlElement)messageCssz.AppendChild(messageCssz.CreateElement("GovTalkMessage", "http://www.govtalk.gov.uk/CM/envelope"));
            XmlElement EnvelopeVersion = (XmlElement)root.AppendChild(messageCssz.CreateElement("EnvelopeVersion", "http://www.govtalk.gov.uk/CM/envelope"));
            EnvelopeVersion.InnerText = "2.0";
            
            XmlElement Header = (XmlElement)root.AppendChild(messageCssz.CreateElement("Header", "http://www.govtalk.gov.uk/CM/envelope"));
            XmlElement MessageDetails = (XmlElement)Header.AppendChild(messageCssz.CreateElement("MessageDetails", "http://www.govtalk.gov.uk/CM/envelope"));

            XmlElement Class = (XmlElement)MessageDetails.AppendChild(messageCssz.CreateElement("Class", "http://www.govtalk.gov.uk/CM/envelope"));
            Class.InnerText = "CSSZ_HPN";
			XmlElement Qualifier = (XmlElement)MessageDetails.AppendChild(messageCssz.CreateElement("Qualifier", "http://www.govtalk.gov.uk/CM/envelope"));
            Qualifier.InnerText = p.Qualifier;
            XmlElement Function = (XmlElement)MessageDetails.AppendChild(messageCssz.CreateElement("Function", "http://www.govtalk.gov.uk/CM/envelope"));
            Function.InnerText = p.Function;
            XmlElement CorrelationID = (XmlElement)MessageDetails.AppendChild(messageCssz.CreateElement("CorrelationID", "http://www.govtalk.gov.uk/CM/envelope"));
            CorrelationID.InnerText = p.CorrelationID;

            XmlElement GovTalkDetails = (XmlElement)root.AppendChild(messageCssz.CreateElement("GovTalkDetails", "http://www.govtalk.gov.uk/CM/envelope"));
            XmlElement KeysNode = (XmlElement)GovTalkDetails.AppendChild(messageCssz.CreateElement("Keys", "http://www.govtalk.gov.uk/CM/envelope"));

            XmlElement GatewayAdditions = (XmlElement)GovTalkDetails.AppendChild(messageCssz.CreateElement("GatewayAdditions", "http://www.govtalk.gov.uk/CM/envelope"));
            XmlElement Flags = (XmlElement)GatewayAdditions.AppendChild(messageCssz.CreateElement("Flags", "http://www.govtalk.gov.uk/CM/envelope"));
            XmlElement TimestampVersion = (XmlElement)Flags.AppendChild(messageCssz.CreateElement("TimestampVersion", "http://www.govtalk.gov.uk/CM/envelope"));
            TimestampVersion.InnerText = "xmldsig";

            return messageCssz;
        }
    }
}
