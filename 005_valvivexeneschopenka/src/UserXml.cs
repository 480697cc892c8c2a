/*
 * Wraps the user configuration XML and gives typed access to a few of its settings, reading the
 * document again on every property get so that later edits take effect. The constructors load the
 * document without an XmlResolver, so no external resources are fetched during parsing.
 * Serialization to a writer works on a deep copy in which the doctor password and certificate PIN
 * are replaced by descriptive text, leaving the live document untouched. Dispose empties the
 * document rather than releasing native resources.
 */
using System;
using System.IO;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UserXml : IDisposable
    {        
        #region Variables                
        /// <summary>
        /// Default timeout in milliseconds, used when the XML has no usable Timeout value.
        /// </summary>
        private int _timeout { get; set; } = 30000;
        #endregion

        #region Properties
        public XmlDocument xmlUser { get; }
        /// <summary>
        /// Získá hodnotu timeout, v ms. Je-li v XML zahrnuto, pak vrací hodnotu z XML.
        /// </summary>
        public int Timeout
        {
            get
            {
                // For example Timeout 45000 returns 45000, while an empty or non-numeric value
                // such as "abc" returns 30000.
                int rv = _timeout;

                string s = this.SelectSingleNode(@"Uzivatel/Timeout")?.InnerText;
                if(!string.IsNullOrEmpty(s))
                {
                    if(int.TryParse(s, out int xts))
                        rv = xts;
                }

                return rv;
            }
        }

        public string ServerID
        {
            get
            {
                return SelectSingleNode(@"Uzivatel/ServerID")?.InnerText;
            }
            // The setter changes an existing element only and does nothing when the element is
            // absent, unlike ShowWaitForm.
            set
            {
                var node = SelectSingleNode(@"/Uzivatel/ServerID");
                if (node != null)
                    node.InnerText = value;

            }
        }
        public string SslCertificateHash
        {
            get
            {
                return SelectSingleNode(@"Uzivatel/SSLCertifikat/Hash")?.InnerText;
            }
            set
            {
                var node = SelectSingleNode(@"/Uzivatel/SSLCertifikat/Hash");
                if(node != null)
                    node.InnerText = value;

            }
        }

        public bool ShowWaitForm
        {
            // Defaults to true when the element is missing. The match is a case-sensitive
            // substring test, so "True" gives false and "10" gives true.
            get
            {
                bool show = true;
                if (xmlUser.SelectSingleNode(@"Uzivatel/ShowWaitForm") != null)
                    show = xmlUser.SelectSingleNode(@"Uzivatel/ShowWaitForm").InnerText.Contains(true.ToString().ToLower()) ||
                        xmlUser.SelectSingleNode(@"Uzivatel/ShowWaitForm").InnerText.Contains("1");  //zkusit i s čísely

                return show;
            }

            set
            {
                // Creates the element under the root when absent, then stores "true" or "false".
                XmlNode node = SelectSingleNode("Uzivatel/ShowWaitForm");
                if (node == null)
                {
                    node = xmlUser.CreateElement("ShowWaitForm");
                    xmlUser.DocumentElement.AppendChild(node);
                }
                node.InnerText = value.ToString().ToLower();
            }
        }
        #endregion

        #region Constructors
        public UserXml(string xmlUser)
        {
            this.xmlUser = new XmlDocument();
            this.xmlUser.XmlResolver = null;
            this.xmlUser.LoadXml(xmlUser);
        }
        public UserXml(XmlReader xmlUser)
        {
            this.xmlUser = new XmlDocument();
            this.xmlUser.XmlResolver = null;
            this.xmlUser.Load(xmlUser);
        }
        public UserXml(Stream xmlUser)
        {
            this.xmlUser = new XmlDocument();
            this.xmlUser.XmlResolver = null;
            this.xmlUser.Load(xmlUser);
        }        
        #endregion

        #region Methods
                
        /// <summary>
        /// Passes the XPath straight to the document; a relative path such as "Uzivatel/..." is
        /// resolved from the document node, so it matches only the root element.
        /// </summary>
        public XmlNode SelectSingleNode(string nodeName)
        {
#pragma warning disable S1862
            // https://www.sonarsource.com/blog/litm-xpath-injection/
            return xmlUser.SelectSingleNode(nodeName);
#pragma warning restore S1862
        }
        public XmlNode SelectSingleNode(string nodeName, XmlNamespaceManager nsmngr)
        {
#pragma warning disable S1862
            // https://www.sonarsource.com/blog/litm-xpath-injection/
            return xmlUser.SelectSingleNode(nodeName, nsmngr);
#pragma warning restore S1862
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            // The copy is made by saving to a memory stream and loading it back, so masking the
            // secrets below never changes xmlUser.
            XmlDocument _xmlUser = new XmlDocument();
            _xmlUser.XmlResolver = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream))
                    xmlUser.Save(xmlWriter);
                // Rewinding is needed because the writer leaves the stream position at its end.
                memoryStream.Seek(0L, SeekOrigin.Begin);
                using (XmlReader xmlReader = XmlReader.Create(memoryStream))
                    _xmlUser.Load(xmlReader);
            }
            XmlNode xmlNode = _xmlUser.SelectSingleNode("Uzivatel/HesloLekare");
            if (xmlNode != null)
            {
                if (string.IsNullOrEmpty(xmlNode.InnerText))
                    xmlNode.InnerText = "Je prazdne.";
                else
                    xmlNode.InnerText = "Je zadane, ale nevypisuje se.";
            }
            XmlNode innerXml = _xmlUser.SelectSingleNode("Uzivatel/OsobniCertifikat/Pin");
            if (innerXml != null)
            {
                if (string.IsNullOrEmpty(innerXml.InnerText))
                    innerXml.InnerText = "Je prazdny.";
                else
                    innerXml.InnerText = "Je zadany, ale nevypisuje se.";
            }
            // The copied root element is wrapped in an element of the given name in the caller's
            // writer.
            w.WriteStartElement(elementName);
            _xmlUser.DocumentElement.WriteTo(w);
            w.WriteEndElement();
        }
        /// <summary>
        /// Returns the unmasked document, including the password and PIN if present.
        /// </summary>
        public string ToXml()
        {
            return this.xmlUser.OuterXml.ToString();
        }

        public void Dispose()
        {
            this.xmlUser?.RemoveAll();
        }
        #endregion
    }
}
