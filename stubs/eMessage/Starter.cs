// Stand-in for the vendor's eMessage SMS module starter (EMessage.Sms.Starter in eMessage.dll), which 008's
// ECommunicationStarter creates by name and, from version 1.0.0.59 on, initializes with the host's InitializeDoc.
// It keeps the document and the eMessage server it names (ServerName, ServerPort); no other member is called.
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace EMessage.Sms
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Starter
    {
        public XmlElement InitializeDoc { get; private set; }

        /// <summary>The server the SMS go through, "name:port" from the InitializeDoc; null before Initialize.</summary>
        public string Server { get; private set; }

        public void Initialize(XmlElement initializeDoc)
        {
            InitializeDoc = initializeDoc ?? throw new ArgumentNullException("initializeDoc");
            string name = initializeDoc.SelectSingleNode("//ServerName")?.InnerText;
            string port = initializeDoc.SelectSingleNode("//ServerPort")?.InnerText;
            Server = String.IsNullOrEmpty(name) ? null : name + (String.IsNullOrEmpty(port) ? "" : ":" + port);
        }
    }
}
