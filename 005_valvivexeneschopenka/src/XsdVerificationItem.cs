/*
 * Holds one schema validation event: its severity, message, exception and node name. It can be
 * written as XML with its class name in a "type" attribute, or as a pipe-separated string.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class XsdVerificationItem : IValidationItem
    {
        public readonly XmlSeverityType Severity;
        public readonly string Message;
        public readonly Exception Exception;
        public readonly string NodeName;

        public XsdVerificationItem(XmlSeverityType severity, string message, Exception exception, string nodeName)
        {
            Severity = severity;
            Message = message;
            Exception = exception;
            NodeName = nodeName;
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("Severity", Severity.ToString());
            w.WriteElementString("Message", Message);
            // Uses the exception's full text, including stack trace and inner exceptions.
            w.WriteElementString("Exception", Exception.ToString());
            w.WriteElementString("NodeName", NodeName);
            w.WriteEndElement();
        }

        public override string ToString()
        {
            // For example Severity Error, message "Invalid value" and exception text "X" give
            // "Error|Invalid value|X".
            return string.Format("{0}|{1}|{2}", Severity, Message, Exception);
        }
    }
}
