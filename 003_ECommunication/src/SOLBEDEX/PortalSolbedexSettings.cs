/*
 * Keeps the SOLBEDEX settings of all insurers in one XmlPortalSolbedexSettings object and hands
 * out per-insurer wrappers over its nodes, so edits through a wrapper change that object directly.
 * Saving and loading go through XmlPersistor in UTF-8, which calls the IXmlSerializable methods
 * here. Reading deserializes the whole element at once, while writing emits one Portal element per
 * entry of SerializedSpecificPortalSettings. Passwords kept in the XML can be moved into the
 * Alcatraz credential store.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALVIVEX.Tools.Alcatraz;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using ECommunication.SOLBEDEX.SettingsXML;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// Nastaveni portalu SOLBEDEX, element "PortalSOLBEDEX" s elementem "Portal" pro kazdou
    /// pojistovnu (XmlPortalSolbedexSettings).
    /// </summary>
    [XmlRoot("PortalSOLBEDEX", Namespace = "", IsNullable = false)]
    public class PortalSolbedexSettings : IPortalSolbedexSettings, IXmlSerializable
    {
        /// <summary>
        /// Cached because an XmlSerializer built with a custom root attribute is not cached by the
        /// framework and would generate a new assembly on each construction.
        /// </summary>
        private static XmlSerializer _portalSerializer;
        private XmlPortalSolbedexSettings _xmlSettings = new XmlPortalSolbedexSettings();

        internal PortalSolbedexSettings()
        {
        }

        internal XmlPortalSolbedexSettings XmlSettings
        {
            get { return _xmlSettings; }
        }

        internal bool IsEmpty
        {
            get { return _xmlSettings.IsEmpty; }
        }

        internal void Clear()
        {
            // Replaces the object instead of emptying it, as ReadXml also does, so wrappers handed
            // out earlier keep pointing at the old nodes and no longer affect these settings.
            _xmlSettings = new XmlPortalSolbedexSettings();
        }

        public bool AllowRememberPassword
        {
            get { return Defaults.AllowRememberPassword; }
        }

        /// <summary>
        /// Nastaveni pojistovny; uzel XML se zalozi pri prvnim pristupu.
        /// </summary>
        public PortalSolbedexSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode)
        {
            XmlPortalSolbedexSpecificSettings xml = _xmlSettings.FindSpecificSettings(hicCode);
            // A missing node is created with the given code and added to the list, so later
            // lookups for that code find it.
            if (xml == null)
            {
                xml = new XmlPortalSolbedexSpecificSettings { Code = hicCode };
                _xmlSettings.SpecificPortalSettings.Add(xml);
            }
            // A new wrapper is returned on every call, over the same node for the same code; the
            // code is used as given, without trimming or checks.
            return new PortalSolbedexSpecificSettings(xml);
        }

        internal static string GetAlcatrazTarget(string hicCode)
        {
            // For the code "111" the target is "EDA:SOLBEDEX:111".
            return string.Format("EDA:SOLBEDEX:{0}", hicCode);
        }

        /// <summary>
        /// Presune hesla portalu do Alcatrazu; vraci pocet presunutych hesel.
        /// </summary>
        internal int MovePasswordsToAlcatraz()
        {
            IAlcatrazService alcatrazService = ApplicationSettings.Instance.AlcatrazService;
            if (alcatrazService == null)
                throw new InvalidOperationException("Alcatraz service is not initialized.");
            int countMoved = 0;
            // Each password is saved under the insurer's target with the Email as user name and
            // then removed from the XML. The file keeps it until the settings are saved again, and
            // if SaveCredential throws, earlier entries are already cleared while later ones keep
            // their passwords.
            foreach (XmlPortalSolbedexSpecificSettings portal in _xmlSettings.SpecificPortalSettings)
            {
                if (string.IsNullOrEmpty(portal.Password))
                    continue;
                alcatrazService.SaveCredential(GetAlcatrazTarget(portal.Code), portal.Email, portal.Password);
                portal.Password = null;
                ++countMoved;
            }
            return countMoved;
        }

        public IXmlPersist GetPersistor()
        {
            return new XmlPersistor<PortalSolbedexSettings>(this);
        }

        public void SaveToFile(string filePath)
        {
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
                throw new ArgumentNullException("filePath");
            // The path is trimmed, and blank input throws ArgumentNullException; the other save
            // and load methods throw the same for null arguments.
            GetPersistor().SaveToFile(filePath, Encoding.UTF8.CodePage);
        }

        public void SaveToComStream(IStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().SaveToComStream(stream, Encoding.UTF8.CodePage);
        }

        public void SaveToStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().SaveToStream(stream, Encoding.UTF8);
        }

        public string ToXml()
        {
            IXmlPersist persistor = GetPersistor();
            // The string form leaves out the XML declaration; the file and stream forms use UTF-8.
            persistor.OmitXmlDeclaration = true;
            return persistor.ToXml();
        }

        public void LoadFromFile(string filePath)
        {
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
                throw new ArgumentNullException("filePath");
            GetPersistor().LoadFromFile(filePath, Encoding.UTF8);
        }

        public void LoadFromComStream(IStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().LoadFromComStream(stream, Encoding.UTF8.CodePage);
        }

        public void LoadFromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().LoadFromStream(stream, Encoding.UTF8);
        }

        public void FromXml(string xml)
        {
            if (xml == null || (xml = xml.Trim()) == string.Empty)
                throw new ArgumentNullException("xml");
            GetPersistor().FromXml(xml);
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // Deserializes the whole element from the reader into a new object, which replaces the
            // previous one.
            _xmlSettings = (XmlPortalSolbedexSettings)new XmlSerializer(typeof(XmlPortalSolbedexSettings)).Deserialize(reader);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            // The outer serializer has already written the PortalSOLBEDEX start tag, so only the
            // child Portal elements are written here.
            var serializer = _portalSerializer ?? (_portalSerializer = new XmlSerializer(typeof(XmlPortalSolbedexSpecificSettings), new XmlRootAttribute("Portal") { Namespace = "" }));
            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding xsi
            // and xsd declarations to each Portal element.
            ns.Add(string.Empty, string.Empty);
            foreach (XmlPortalSolbedexSpecificSettings portal in _xmlSettings.SerializedSpecificPortalSettings)
                serializer.Serialize(writer, portal, ns);
        }

        #endregion
    }
}
