using System;

namespace valvivex.eNeschopenka.Tools.UI.Common
{
    /// <summary>
    /// Provides the assortment of methods to easily access and persist preferences
    /// of a particular form. All the form's controls' preferences are stored
    /// under a specified key, which has to be unique within the process.
    /// </summary>
    public class FormPreferencesWrapper
    {
        private string _key;
        private IUserPreferencesPersistor _persistor;

        public FormPreferencesWrapper(string key, IUserPreferencesPersistor persistor)
        {
            // An empty key would make preferences of different forms collide, so it is rejected
            // the same as null.
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
            if (persistor == null) throw new ArgumentNullException("persistor");

            _key = key;
            _persistor = persistor;
        }

        /// <summary>
        /// Every value is stored under the pair (form key, name); nothing is persisted until Save
        /// is called.
        /// </summary>
        public string this[string name]
        {
            get { return _persistor[_key, name]; }
            set { _persistor[_key, name] = value; }
        }

        public void Save()
        {
            _persistor.Save();
        }
    }
}
