/*
 * Binds one window's preference values to a fixed key in a shared user-preferences persistor, so
 * callers read and write by value name alone. Changes reach storage only through Save.
 */
using System;
using VALVIVEX.Tools.UI.Common;

namespace valvivex.eneschopenka.Tools.UI.Common
{
    /// <summary>
    /// Předvolby jednoho okna: hodnoty pod klíčem okna v úložišti uživatelských předvoleb; uloží je až Save.
    /// </summary>
    public class FormPreferencesWrapper
    {
        private readonly string key;
        private readonly IUserPreferencesPersistor persistor;

        public FormPreferencesWrapper(string key, IUserPreferencesPersistor persistor)
        {
            // An empty key is rejected too, with the same exception type as null.
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
            if (persistor == null) throw new ArgumentNullException("persistor");
            this.key = key;
            this.persistor = persistor;
        }

        public string this[string name]
        {
            // Every read and write goes straight to the persistor under the pair of this key and
            // the value name.
            get { return persistor[key, name]; }
            set { persistor[key, name] = value; }
        }

        public void Save()
        {
            persistor.Save();
        }
    }
}
