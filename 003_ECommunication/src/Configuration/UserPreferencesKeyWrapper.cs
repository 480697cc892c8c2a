/*
 * Gives one key of a user preferences store typed access to its named values, which the persistor
 * holds as strings. Writing converts a value through its type's TypeDescriptor converter into
 * invariant culture text, and the typed getters reverse this through GetValue, returning null when
 * the text is missing or the converter rejects it. DeleteAll and Save act on the whole store
 * through the same persistor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.Configuration
{
    /// <summary>
    /// Nastaveni jednoho okna (klice); hodnoty se ukladaji jako invariantni text.
    /// </summary>
    internal class UserPreferencesKeyWrapper
    {
        private readonly string _key;
        private readonly IUserPreferencesPersistor _persistor;

        public UserPreferencesKeyWrapper(string key, IUserPreferencesPersistor persistor)
        {
            // An empty key is refused the same way as a null one, with ArgumentNullException.
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
            if (persistor == null) throw new ArgumentNullException("persistor");
            _key = key;
            _persistor = persistor;
        }

        public string this[string name]
        {
            get { return _persistor[_key, name]; }
            set { _persistor[_key, name] = value; }
        }

        public void SetValue(string name, object value)
        {
            // A null value is written as null; otherwise, for example, FormWindowState.Maximized
            // is stored as the text Maximized, which GetFormWindowStateValue converts back.
            this[name] = value == null ? null : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private T? GetValue<T>(string name) where T : struct
        {
            string s = this[name];
            if (string.IsNullOrEmpty(s))
                return null;
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(s);
            }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException)
            {
                return null;
            }
        }

        public Rectangle? GetRectangleValue(string name)
        {
            return GetValue<Rectangle>(name);
        }

        public SizeF? GetSizeFValue(string name)
        {
            return GetValue<SizeF>(name);
        }

        public FormWindowState? GetFormWindowStateValue(string name)
        {
            return GetValue<FormWindowState>(name);
        }

        public bool? GetBooleanValue(string name)
        {
            return GetValue<bool>(name);
        }

        public T? GetEnumValue<T>(string name) where T : struct
        {
            return GetValue<T>(name);
        }

        /// <summary>
        /// Odstrani vsechny hodnoty tohoto klice (ulozi se az pri Save).
        /// </summary>
        public void DeleteAll()
        {
            // Works only when the persistor is the concrete UserPreferences class; any other
            // implementation gets NotSupportedException.
            UserPreferences preferences = _persistor as UserPreferences;
            if (preferences == null)
                throw new NotSupportedException();
            preferences.DeleteKey(_key);
        }

        public void Save()
        {
            _persistor.Save();
        }
    }
}
