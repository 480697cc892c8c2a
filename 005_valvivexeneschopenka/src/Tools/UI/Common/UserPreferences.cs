/*
 * Process-wide singleton that keeps form preferences in a flat dictionary keyed "formKey/name". It
 * is loaded from the XML file once, when Instance is first used, and written back only when Save
 * is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace valvivex.eNeschopenka.Tools.UI.Common
{
    /// <summary>
    /// Předvolby formulářů uložené v souboru eneschopenka.preferences.xml v adresáři aplikačních dat uživatele
    /// </summary>
    internal class UserPreferences : IUserPreferencesPersistor
    {
        public static UserPreferences Instance { get; } = new UserPreferences();

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FileName { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "valvivex", "eneschopenka.preferences.xml"); } }

        private UserPreferences()
        {
            // If the file is missing, the store starts empty. If the file has duplicate k
            // attributes, the later one wins.
            if (File.Exists(FileName))
                foreach (XElement e in XDocument.Load(FileName).Root.Elements("p"))
                    values[(string)e.Attribute("k")] = e.Value;
        }

        public string this[string key, string name]
        {
            // For example, the key "A.B.Form" with the name "Width" looks up "A.B.Form/Width". A
            // missing entry returns null, which FormBase's int.TryParse rejects.
            get { string v; return values.TryGetValue(key + "/" + name, out v) ? v : null; }
            set { values[key + "/" + name] = value; }
        }

        public void Save()
        {
            // Creates the folder if needed, then rewrites the whole file from the dictionary.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            new XDocument(new XElement("preferences", values.Select(p => new XElement("p", new XAttribute("k", p.Key), p.Value)))).Save(FileName);
        }
    }
}
