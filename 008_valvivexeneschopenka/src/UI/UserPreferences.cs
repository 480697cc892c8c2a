/*
 * Keeps user settings as key/name/value strings in a DataSet that is mirrored to an XML file in
 * per-user, per-assembly isolated storage. The constructor builds a Config table of keys and a
 * Data table of name/value rows nested under each key, then loads the file if it exists. The
 * indexers read and change rows in memory only; nothing reaches disk until Save.
 * UserPreferencesKeyWrapper fixes one key and converts typed values through ConversionHelper.
 * Table and file access take a single lock object.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using VALVIVEX.Tools.Helpers;
using valvivex.eneschopenka.Tools.UI.Common;
using VALVIVEX.Tools.UI.Common;

namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// 
    /// Ukladá používateľské nastavenia do XML súboru v izolovanom úložisku používateľa.
    /// 
    /// </summary>
    internal class UserPreferences : IUserPreferencesPersistor
    {
        private string _fileName;
        private DataTable _dt;
        /// <summary>
        /// Guards the DataSet and the storage file. Each indexer and each file operation takes this
        /// lock.
        /// </summary>
        private object _lockObj = new object();

        public UserPreferences(string fileName)
        {
            // Both a null and an empty file name throw ArgumentNullException.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            _fileName = fileName;

            DataSet dataSet = new DataSet("Configuration");

            DataTable configTable = dataSet.Tables.Add("Config");
            // Key is written as an XML attribute of each Config element and is that table's
            // primary key, so each key appears only once.
            configTable.Columns.Add("Key", typeof(string)).ColumnMapping = MappingType.Attribute;
            configTable.PrimaryKey = new DataColumn[] { configTable.Columns["Key"] };

            DataTable dataTable = dataSet.Tables.Add("Data");
            // In Data the Key column is hidden from XML, because nesting under the parent Config
            // element carries the key. The composite primary key of Key and Name allows one value
            // per name under a key.
            dataTable.Columns.Add("Key", typeof(string)).ColumnMapping = MappingType.Hidden;
            dataTable.Columns.Add("Name", typeof(string)).ColumnMapping = MappingType.Attribute;
            dataTable.Columns.Add("Value", typeof(string)).ColumnMapping = MappingType.Attribute;
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["Key"], dataTable.Columns["Name"] };
            dataTable.ParentRelations.Add(configTable.Columns["Key"], dataTable.Columns["Key"]).Nested = true;

            _dt = dataTable;
            // A missing file leaves both tables empty.
            LoadData();
        }

        public void Save()
        {
            SaveData();
        }

        /// <summary>
        /// Deletes only the file. Rows already in memory stay, and a later Save would write them
        /// back.
        /// </summary>
        public void DeleteAll()
        {
            DeleteIsolatedStorageFile();
        }

        /// <summary>
        /// A null or empty key or name throws, and a missing pair reads as null.
        /// </summary>
        public string this[string key, string name]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                lock (_lockObj)
                {
                    DataRow row = FindRow(key, name);
                    if (row != null)
                    {
                        return row["Value"].ToString();
                    }
                    return null;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                lock (_lockObj)
                {
                    DataRow row = FindRow(key, name);
                    if (row != null)
                    {
                        // Assigning null removes the row, so null means unset rather than a stored
                        // value. The parent Config row is left in place.
                        if (value == null)
                        {
                            _dt.Rows.Remove(row);
                        }
                        else
                        {
                            row["Value"] = value;
                        }
                    }
                    else if (value != null)
                    {
                        // When the key is new, the parent Config row is added first, because the
                        // nested relation ties each Data row to one. Single quotes are doubled so
                        // a key like a'b still matches.
                        DataTable parentTable = _dt.ParentRelations[0].ParentTable;
                        if (parentTable.Select(string.Format("[Key]='{0}'", EscapeFilterValue(key))).Length < 1)
                        {
                            parentTable.Rows.Add(new object[] { key });
                        }
                        _dt.Rows.Add(new object[] { key, name, value });
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new wrapper on each call. The wrapper holds no data of its own and reads
        /// through to this store.
        /// </summary>
        public UserPreferencesKeyWrapper this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }
                return new UserPreferencesKeyWrapper(this, key);
            }
        }

        private void LoadData()
        {
            lock (_lockObj)
            {
                // The user plus assembly scope gives each user of this assembly a separate file.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, (Type)null, (Type)null))
                {
                    try
                    {
                        using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read, store))
                        {
                            // A missing file is ignored. Other errors, such as malformed XML,
                            // reach the caller; for example the constructor throws and
                            // GetUserPreferencesPersistor catches it.
                            _dt.DataSet.ReadXml(stream);
                        }
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
            }
        }

        private void SaveData()
        {
            lock (_lockObj)
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, (Type)null, (Type)null))
                {
                    // FileMode.Create creates or truncates the file, so each save rewrites
                    // everything. The schema is omitted, and the table layout built in the
                    // constructor is what reads the file back.
                    using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(_fileName, FileMode.Create, FileAccess.Write, FileShare.Read, store))
                    {
                        _dt.DataSet.WriteXml(stream, XmlWriteMode.IgnoreSchema);
                    }
                }
            }
        }

        private void DeleteIsolatedStorageFile()
        {
            lock (_lockObj)
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, (Type)null, (Type)null))
                {
                    store.DeleteFile(_fileName);
                }
            }
        }

        private DataRow FindRow(string key, string name)
        {
            // Matches on both escaped values. Zero rows gives null, one row returns it, and any
            // other count throws InvalidOperationException.
            DataRow[] rows = _dt.Select(string.Format("[Key]='{0}' AND [Name]='{1}'", EscapeFilterValue(key), EscapeFilterValue(name)));
            if (rows.Length == 1)
            {
                return rows[0];
            }
            if (rows.Length == 0)
            {
                return null;
            }
            throw new InvalidOperationException(string.Format("Invalid count of records {0} for key='{1}' and name='{2}'.", rows.Length, key, name));
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes, which is the escape for string literals in DataTable filter
            // expressions. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }

    /// <summary>
    /// 
    /// Sprístupňuje nastavenia jedného kľúča používateľských nastavení.
    /// 
    /// </summary>
    internal class UserPreferencesKeyWrapper
    {
        private UserPreferences _up;
        private string _key;

        /// <summary>
        /// Validates at once so a bad key fails when the wrapper is created rather than on first
        /// access.
        /// </summary>
        public UserPreferencesKeyWrapper(UserPreferences userPreferences, string key)
        {
            if (userPreferences == null)
            {
                throw new ArgumentNullException("userPreferences");
            }
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            _up = userPreferences;
            _key = key;
        }

        /// <summary>
        /// Saves the whole store, not only this key.
        /// </summary>
        public void Save()
        {
            _up.Save();
        }

        public string this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                return _up[_key, name];
            }
            set
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                _up[_key, name] = value;
            }
        }

        /// <summary>
        /// Does the same as assigning null through the indexer: it removes the stored row.
        /// </summary>
        public void SetNullValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            _up[_key, name] = null;
        }

        public void SetValue(string name, Rectangle value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            _up[_key, name] = ConversionHelper.ToString(value);
        }

        public Rectangle? GetRectangleValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            // Absent or empty text gives null without calling the converter. Any other text is
            // passed to ConversionHelper for parsing; the other typed getters follow the same
            // pattern.
            string text = _up[_key, name];
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return ConversionHelper.ToRectangle(text);
        }

        public void SetValue(string name, FormWindowState value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            _up[_key, name] = ConversionHelper.ToString(value);
        }

        public FormWindowState? GetFormWindowStateValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            string text = _up[_key, name];
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return ConversionHelper.ToFormWindowState(text);
        }

        public void SetValue(string name, SizeF value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            _up[_key, name] = ConversionHelper.ToString(value);
        }

        public SizeF? GetSizeFValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            string text = _up[_key, name];
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return ConversionHelper.ToSizeF(text);
        }

        public void SetValue(string name, bool value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            _up[_key, name] = ConversionHelper.ToString(value);
        }

        /// <summary>
        /// Booleans are stored as text, like the other typed values, and read back as null when
        /// absent.
        /// </summary>
        public bool? GetBooleanValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            string text = _up[_key, name];
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return ConversionHelper.ToBoolean(text);
        }
    }
}
