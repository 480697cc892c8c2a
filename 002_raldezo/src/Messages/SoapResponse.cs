/*
 * Base for the Auth service messages: Request builds a SOAP 1.1 envelope string, and the
 * constructor sorts a reply into parse failure, SOAP fault or result. Subclasses pass the
 * operation name so the constructor can find the operation's Result element, then read its
 * children through Value and GuidValue. The flags, ErrorMessage and Result are fixed once
 * construction ends.
 */
#region " Using "

using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

#endregion

namespace raldezo.Messages
{
    /// <summary>
    ///     SOAP 1.1 zprava sluzby servercore Auth (namespace http://cz.valvivex.com/): pozadavek a rozbor odpovedi
    /// </summary>
    public abstract class SoapResponse : IResponse
    {
        public const string NS = "http://cz.valvivex.com/";

        public const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        ///     element &lt;{operace}Result&gt; odpovedi
        /// </summary>
        protected readonly XmlElement Result;

        protected SoapResponse(string responseXml, string operation)
        {
            // With no resolver, loading doesn't fetch external DTDs or entities.
            Doc = new XmlDocument { XmlResolver = null };
            try
            {
                Doc.LoadXml(responseXml);
            }
            catch (XmlException ex)
            {
                // On unparsable text Doc and Result stay null, so every value reads as null or
                // Guid.Empty.
                Doc = null;
                IsFailure = true;
                ErrorMessage = ex.Message + ": " + responseXml;
                return;
            }

            var fault = (XmlElement)Doc.GetElementsByTagName("Fault", SOAP)[0];
            if (fault != null)
            {
                IsFailure = true;
                // Uses the unqualified faultstring child when present, otherwise the whole fault
                // text.
                ErrorMessage = fault["faultstring"] != null ? fault["faultstring"].InnerText : fault.InnerText;
                return;
            }

            Result = (XmlElement)Doc.GetElementsByTagName(operation + "Result", NS)[0];
            // A result element with no children counts as neither success nor failure: both flags
            // are false.
            IsSuccesful = Result != null && Result.HasChildNodes;
        }

        public XmlDocument Doc { get; private set; }

        public bool IsFailure { get; private set; }

        public bool IsSuccesful { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        ///     Text elementu vysledku, null kdyz chybi
        /// </summary>
        protected string Value(string name)
        {
            return Value(Result, name);
        }

        internal static string Value(XmlElement element, string name)
        {
            XmlElement child = element != null ? element[name, NS] : null;
            // Looks only at direct children in the service namespace, returning the first match.
            return child != null ? child.InnerText : null;
        }

        internal static Guid GuidValue(XmlElement element, string name)
        {
            Guid value;
            return Guid.TryParse(Value(element, name), out value) ? value : Guid.Empty;
        }

        /// <summary>
        ///     SOAP obalka pozadavku &lt;{operace}&gt; s parametry (jmeno, hodnota, ...)
        /// </summary>
        protected static string Request(string operation, params object[] namesAndValues)
        {
            // Arguments are read as name/value pairs; for example ("count", 5, "maxDocumentAge",
            // 0) gives <count>5</count><maxDocumentAge>0</maxDocumentAge>, and an odd trailing
            // item is dropped by the integer halving.
            XNamespace s = SOAP, v = NS;
            return new XElement(
                s + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", SOAP),
                new XElement(
                    s + "Body",
                    new XElement(
                        v + operation,
                        Enumerable.Range(0, namesAndValues.Length / 2)
                                  .Select(i => new XElement(v + (string)namesAndValues[2 * i], namesAndValues[2 * i + 1]))))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
