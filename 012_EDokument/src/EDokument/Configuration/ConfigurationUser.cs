/*
 * Holds the user configuration as an XmlConfiguration and exchanges it as XML text. The Config
 * getter serializes it through ConfigGetStream into a UTF-8 string, and the setter parses a string
 * and passes the reader to ConfigSetXmlReader, which deserializes the configuration element.
 * ShowDialog opens the configuration form on this object's configuration and parameter objects,
 * and keeps the edited configuration only when the form returns OK.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using EDokument.Tools.XML;
using EDokument.UI;
using EDokument.Configuration.XML;

namespace EDokument.Configuration
{
    class ConfigurationUser
    {
        internal XmlConfiguration configuration = new XmlConfiguration();
        internal Parametry parametry = new Parametry();

        internal ParametryQtsWithToken parametryQtsWithToken = new ParametryQtsWithToken();
        internal ControllerQtsWithToken controllerQtsWithToken = new ControllerQtsWithToken();

        private string pinToken = "";

        internal void ShowDialog(int dlgOwnerHandle)
        {
            IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle == 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle));

            using (ConfigurationFrm f = new ConfigurationFrm(this.configuration, this.parametry, this.parametryQtsWithToken, this.controllerQtsWithToken))
            {
                // Cancelling leaves the stored configuration as it was; on OK it is replaced by
                // the form's configuration object.
                if (f.ShowDialog(dlgOwner) == DialogResult.OK)
                {
                    this.configuration = f.configuration;
                }
            }
        }

        internal string Config
        {
            get
            {
                string result = "";
                // Any exception during serialization is swallowed, and the getter then returns an
                // empty string.
                try
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        this.ConfigGetStream(stream);
                        result = Encoding.UTF8.GetString(stream.ToArray());
                    }
                }
                catch
                { // do nothing
                }
                return result;
            }
            set
            {
                // The setter catches nothing: a null value or malformed XML raises its exception
                // to the caller.
                using (XmlReader reader = XmlReader.Create(new StringReader(value)))
                {
                    this.ConfigSetXmlReader(reader);
                }
            }
        }


        /// <summary>
        /// Writes an XML declaration and the serialized configuration to the caller's stream. UTF-8
        /// without a byte-order mark keeps the Config string from starting with a BOM character,
        /// and disposing the writer flushes it.
        /// </summary>
        internal void ConfigGetStream(Stream result)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(result, settings))
            {
                writer.WriteStartDocument();
                XmlHelper.XmlSerializeObjectToWriter(configuration, writer);
                writer.WriteEndDocument();
                writer.Close();
            }
        }

        /// <summary>
        /// Scans every node; each node whose local name is configuration has its subtree
        /// deserialized, replacing the current configuration, so input without one leaves the
        /// configuration unchanged.
        /// </summary>
        internal void ConfigSetXmlReader(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.LocalName == "configuration")
                {
                    this.configuration = XmlHelper.XmlDeserializeObjectFromReader<XmlConfiguration>(reader.ReadSubtree());
                }
            }
        }

        internal string PinToken
        {
            get { return pinToken; }
            set { pinToken = value; }
        }
    }
}
