/*
 * In-memory two-level map (key, then value name) of string preferences, loaded once from an XML
 * file in the user's isolated storage for the assembly and written back whole by Save. All access
 * goes through the two-argument indexer under a lock, and assigning null removes a value.
 * DeleteAll clears memory and deletes the file at once, whereas DeleteKey changes memory only
 * until the next Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Linq;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.Configuration
{
    /// <summary>
    /// Uzivatelska nastaveni oken: hodnoty pod klicem a nazvem, ulozene v izolovanem ulozisti
    /// uzivatele jako XML (Preferences/Key/Value).
    /// </summary>
    internal class UserPreferences : IUserPreferencesPersistor
    {
        private const string FILE_NAME = "ECommunication.UserPreferences.xml";
        /// <summary>
        /// An inner dictionary can stay empty after removals or a null assignment; Save then writes
        /// it as an empty Key element.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _data = new Dictionary<string, Dictionary<string, string>>();
        private readonly object _lock = new object();

        public UserPreferences()
        {
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    // No file means starting with an empty map.
                    if (!store.FileExists(FILE_NAME))
                        return;
                    using (var stream = new IsolatedStorageFileStream(FILE_NAME, FileMode.Open, FileAccess.Read, store))
                        foreach (XElement key in XDocument.Load(stream).Root.Elements("Key"))
                            foreach (XElement value in key.Elements("Value"))
                                this[(string)key.Attribute("Name"), (string)value.Attribute("Name")] = (string)value;
                }
            }
            catch (IsolatedStorageException)
            {
            }
        }

        public UserPreferencesKeyWrapper this[string key]
        {
            // A new wrapper on each access, bound to this key and this instance.
            get { return new UserPreferencesKeyWrapper(key, this); }
        }

        public string this[string key, string name]
        {
            get
            {
                if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
                lock (_lock)
                {
                    Dictionary<string, string> values;
                    string value;
                    // Null for an unknown key or name.
                    return _data.TryGetValue(key, out values) && values.TryGetValue(name, out value) ? value : null;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
                lock (_lock)
                {
                    Dictionary<string, string> values;
                    if (!_data.TryGetValue(key, out values))
                        _data[key] = values = new Dictionary<string, string>();
                    // Null removes the name instead of storing it.
                    if (value == null)
                        values.Remove(name);
                    else
                        values[name] = value;
                }
            }
        }

        public void Save()
        {
            var root = new XElement("Preferences");
            // The XML is built under the lock and written outside it, so the file reflects one
            // consistent snapshot.
            lock (_lock)
                foreach (KeyValuePair<string, Dictionary<string, string>> key in _data)
                {
                    var keyElement = new XElement("Key", new XAttribute("Name", key.Key));
                    foreach (KeyValuePair<string, string> value in key.Value)
                        keyElement.Add(new XElement("Value", new XAttribute("Name", value.Key), value.Value));
                    root.Add(keyElement);
                }
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (var stream = new IsolatedStorageFileStream(FILE_NAME, FileMode.Create, FileAccess.Write, store))
                new XDocument(root).Save(stream);
        }

        internal void DeleteKey(string key)
        {
            lock (_lock)
                _data.Remove(key);
        }

        public void DeleteAll()
        {
            lock (_lock)
                _data.Clear();
            // The file is deleted right away, unlike with DeleteKey.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
                if (store.FileExists(FILE_NAME))
                    store.DeleteFile(FILE_NAME);
        }
    }
}
