/*
 * Turns an exception chain into an XmlDocument. A data root holds an exception element, each inner
 * exception is nested as an innerexception element inside the previous one, and type and message
 * are stored as attributes.
 */
using System;
using System.Xml;

namespace valvivex.eneschopenka.etransaction
{
    internal class XmlExceptionOutputBuilder
    {
        private XmlDocument doc;

        public Exception Exception
        {
            set
            {
                // Each set builds a new document and replaces the stored one. BuildXml returns
                // null until this setter has run.
                XmlDocument docLocal = new XmlDocument();
                docLocal.XmlResolver = null;

                Exception ex = value;
                XmlElement ele = docLocal.CreateElement("data");
                XmlElement exEle = docLocal.CreateElement("exception");
                // The type is the short class name, not the full name.
                exEle.SetAttribute("type", ex.GetType().Name);
                exEle.SetAttribute("message", ex.Message);
                ele.AppendChild(exEle);
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    XmlElement innerEx = docLocal.CreateElement("innerexception");
                    innerEx.SetAttribute("type", ex.GetType().Name);
                    innerEx.SetAttribute("message", ex.Message);
                    exEle.AppendChild(innerEx);
                    exEle = innerEx;
                }

                docLocal.AppendChild(ele);

                this.doc = docLocal;
            }
        }

        internal XmlDocument BuildXml()
        {
            return doc;
        }
    }
}
