/*
 * Keeps string preferences as key/name/value triples in an XML file in isolated storage. The
 * constructor builds a DataSet with a parent Config table keyed by Key and a nested child Data
 * table keyed by Key and Name, then loads any existing file into it. The indexers read and change
 * rows in memory under one lock, and nothing reaches disk until Save or DeleteAll rewrites the
 * whole file. PreferencesKeyWrapper fixes one key and converts typed values to and from strings
 * through ConversionHelper.
 */
namespace valvivex.etransaction.support.DocumentViewerBase
{
    using System;
    using System.Data;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using System.Drawing;

    using VALVIVEX.Tools;
    using VALVIVEX.Tools.Helpers;
    using VALVIVEX.Tools.UI.Common;

    internal class Preferences : IUserPreferencesPersistor
    {
        /// <summary>
        /// Holds the Data table; the DataSet and the parent Config table are both reached through
        /// it.
        /// </summary>
        private DataTable _dt;
        private string _fileName;
        private bool _perUser;
        /// <summary>
        /// One lock guards every table access and file read or write, since DataTable is not safe
        /// for concurrent changes.
        /// </summary>
        private object _lockObj = new object();

        public Preferences(string fileName, bool perUser)
        {
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
            _fileName = fileName;
            _perUser = perUser;

            var ds = new DataSet("Configuration");
            var tKey = ds.Tables.Add("Config");
            // Key is written as an attribute, so each parent row becomes a Config element carrying
            // a Key attribute.
            tKey.Columns.Add("Key", typeof(string)).ColumnMapping = MappingType.Attribute;
            tKey.PrimaryKey = new DataColumn[] { tKey.Columns["Key"] };

            var tData = ds.Tables.Add("Data");
            // Key in Data is hidden because the nested parent supplies it: the file looks like a
            // Config element with Key "k" containing Data elements with Name and Value attributes.
            tData.Columns.Add("Key", typeof(string)).ColumnMapping = MappingType.Hidden;
            tData.Columns.Add("Name", typeof(string)).ColumnMapping = MappingType.Attribute;
            tData.Columns.Add("Value", typeof(string)).ColumnMapping = MappingType.Attribute;
            tData.PrimaryKey = new DataColumn[] { tData.Columns["Key"], tData.Columns["Name"] };
            // A nested relation makes WriteXml put Data rows inside their Config row and makes
            // ReadXml fill the child Key from the parent element.
            tData.ParentRelations.Add(tKey.Columns["Key"], tData.Columns["Key"]).Nested = true;

            _dt = tData;
            // The load happens after the schema is complete so ReadXml maps the file into the
            // existing tables.
            LoadData();
        }

        /// <summary>
        /// Get returns null when no row matches. Set with null removes the row, and set with any
        /// other value updates or inserts it; changes stay in memory until saved.
        /// </summary>
        public string this[string key, string name]
        {
            get
            {
                if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
                lock (_lockObj)
                {
                    var dr = FindRow(key, name);
                    if (dr != null)
                        return dr["Value"].ToString();
                }

                return null;
            }
            set
            {
                if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

                lock (_lockObj)
                {
                    var dr = FindRow(key, name);

                    if (dr != null)
                    {
                        if (value != null)
                        {
                            dr["Value"] = value;
                        }
                        else
                        {
                            // Removing the last Data row of a key leaves its Config row in place.
                            _dt.Rows.Remove(dr);
                        }
                    }
                    else
                    {
                        if (value != null)
                        {
                            // The parent Config row must exist before the child is added, because
                            // the relation adds a foreign-key constraint. The Select check stops a
                            // duplicate Config primary key.
                            var dtKey = _dt.ParentRelations[0].ParentTable;
                            if (dtKey.Select(string.Format("[Key]='{0}'", EscapeFilterValue(key))).Length < 1)
                            {
                                dtKey.Rows.Add(new[] { key });
                            }

                            // The value order Key, Name, Value follows the column order of the
                            // Data table.
                            _dt.Rows.Add(new[] { key, name, value });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a fresh wrapper on each call; the wrapper holds no data of its own.
        /// </summary>
        public PreferencesKeyWrapper this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");
                return new PreferencesKeyWrapper(this, key);
            }
        }

        public void DeleteKey(string key)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");

            lock (_lockObj)
            {
                // Delete only marks the rows, and AcceptChanges then drops them from the table.
                // The Config row stays, and the file changes only on the next save.
                DataRow[] drs = _dt.Select(string.Format("[Key]='{0}'", EscapeFilterValue(key)));
                foreach (var dr in drs)
                {
                    dr.Delete();
                }
                _dt.AcceptChanges();
            }
        }

        public void Save()
        {
            SaveData();
        }

        public void DeleteAll()
        {
            lock (_lockObj)
            {
                // Clears only the Data table, so Config rows stay. The result is written to disk
                // at once, unlike the indexer changes.
                _dt.Clear();
            }
            SaveData();
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes for a Select filter literal: O'Neil becomes 'O''Neil'.
            return value.Replace("'", "''");
        }

        private DataRow FindRow(string key, string name)
        {
            var drs = _dt.Select(string.Format("[Key]='{0}' AND [Name]='{1}'", EscapeFilterValue(key), EscapeFilterValue(name)));
            // The primary key on Key and Name should keep matches at zero or one; the exception
            // covers any other count.
            if (drs.Length == 1)
                return drs[0];
            else if (drs.Length == 0)
                return null;
            else
                throw new InvalidOperationException(string.Format("Invalid count of records {0} for key='{1}' and name='{2}'.", drs.Length, key, name));
        }

        private IsolatedStorageScope GetScope()
        {
            // Isolates the file by assembly identity and then either per Windows user or shared
            // across the machine.
            IsolatedStorageScope scope = IsolatedStorageScope.Assembly;
            if (_perUser)
            {
                scope |= IsolatedStorageScope.User;
            }
            else
            {
                scope |= IsolatedStorageScope.Machine;
            }
            return scope;
        }

        private bool IsRootElementMissing(XmlException xmlEx)
        {
            string resStringValue = null;
            // ResString is read by reflection. If the runtime has no such string property, the
            // value stays null and the method returns false.
            var resStringProperty = typeof(XmlException).GetProperty("ResString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
            if (resStringProperty != null && resStringProperty.PropertyType == typeof(string))
            {
                resStringValue = resStringProperty.GetValue(xmlEx, null) as string;
            }

            // Xml_MissingRoot is the resource name ReadXml's parser reports for a document without
            // a root, such as a zero-length file.
            return string.Equals(resStringValue, "Xml_MissingRoot", StringComparison.OrdinalIgnoreCase);
        }

        private void LoadData()
        {
            lock (_lockObj)
            {
                using (IsolatedStorageFile isf = IsolatedStorageFile.GetStore(GetScope(), null, null))
                {
                    try
                    {
                        // A missing file raises FileNotFoundException, which is caught below, so
                        // the tables start empty.
                        using (IsolatedStorageFileStream isfs = new IsolatedStorageFileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read, isf))
                        {
                            _dt.DataSet.ReadXml(isfs);
                        }
                    }
                    catch (FileNotFoundException)
                    {
                    }
                    catch (XmlException xmlEx)
                    {
                        // The file is deleted on any XML error before the cause is checked. A
                        // missing root is only logged; other errors are rethrown and fail the
                        // constructor, but the next construction finds no file and starts empty.
                        isf.DeleteFile(_fileName);
                        if (IsRootElementMissing(xmlEx))
                        {
                            System.Diagnostics.Trace.TraceError(xmlEx.ToString());
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        private void SaveData()
        {
            lock (_lockObj)
            {
                // FileMode.Create truncates the existing file, so each save rewrites every key,
                // not only changed ones.
                using (IsolatedStorageFile isf = IsolatedStorageFile.GetStore(GetScope(), null, null))
                using (IsolatedStorageFileStream isfs = new IsolatedStorageFileStream(_fileName, FileMode.Create, FileAccess.Write, FileShare.Read, isf))
                {
                    // IgnoreSchema writes data only; reading it back relies on the schema built in
                    // the constructor.
                    _dt.DataSet.WriteXml(isfs, XmlWriteMode.IgnoreSchema);
                    // Forces the bytes to disk before closing, so a completed save survives a
                    // crash.
                    isfs.Flush(flushToDisk: true);
                    isfs.Close();
                }
            }
        }
    }


    /// <summary>
    /// Gives a view on one key of a Preferences store. Every call goes through the store's
    /// two-argument indexer, so its locking and null-deletes rule apply.
    /// </summary>
    internal class PreferencesKeyWrapper
    {
        private string _key;
        private Preferences _prefs;

        public PreferencesKeyWrapper(Preferences preferences, string key)
        {
            if (preferences == null) throw new ArgumentNullException("preferences");
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");

            _prefs = preferences;
            _key = key;
        }

        //String indexer
        public string this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

                return _prefs[_key, name];
            }
            set
            {
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

                _prefs[_key, name] = value;
            }
        }
        public void DeleteAll()
        {
            // Removes only this key's rows and does not write the file.
            _prefs.DeleteKey(_key);
        }
        public System.Nullable<bool> GetBooleanValue(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            string value = _prefs[_key, name];
            // A missing row and an empty stored value both give null.
            if (string.IsNullOrEmpty(value)) return null;
            return ConversionHelper.ToBoolean(value);
        }

        public System.Nullable<T> GetEnumValue<T>(string name) where T : struct
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            // The struct constraint cannot require an enum, so the check is made at run time:
            // GetEnumValue<int> throws.
            if (!typeof(Enum).IsAssignableFrom(typeof(T)))
                throw new InvalidOperationException(string.Format("Typeparam T of this method must be enum. Current type is {0}", typeof(T)));

            string value = _prefs[_key, name];
            if (string.IsNullOrEmpty(value)) return null;
            // Parses names as written by SetValue(Enum), for example "A, B" for combined flags; an
            // unknown name throws ArgumentException.
            return (T)Enum.Parse(typeof(T), value);
        }

        public System.Nullable<System.Windows.Forms.FormWindowState> GetFormWindowStateValue(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            string value = _prefs[_key, name];
            if (string.IsNullOrEmpty(value)) return null;
            return ConversionHelper.ToFormWindowState(value);
        }

        public System.Nullable<System.Drawing.Rectangle> GetRectangleValue(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            string value = _prefs[_key, name];
            if (string.IsNullOrEmpty(value)) return null;
            return ConversionHelper.ToRectangle(value);
        }

        public System.Nullable<System.Drawing.SizeF> GetSizeFValue(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            string value = _prefs[_key, name];
            if (string.IsNullOrEmpty(value)) return null;
            return ConversionHelper.ToSizeF(value);
        }

        /// <summary>
        /// Saves the whole file, including every other key.
        /// </summary>
        public void Save()
        {
            _prefs.Save();
        }

        public void SetNullValue(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            // Storing null removes the row rather than keeping an empty value.
            _prefs[_key, name] = null;
        }

        public void SetValue(string name, Rectangle value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            _prefs[_key, name] = ConversionHelper.ToString(value);
        }

        public void SetValue(string name, FormWindowState value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            _prefs[_key, name] = ConversionHelper.ToString(value);
        }

        public void SetValue(string name, SizeF value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            _prefs[_key, name] = ConversionHelper.ToString(value);
        }

        public void SetValue(string name, bool value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            _prefs[_key, name] = ConversionHelper.ToString(value);
        }

        public void SetValue(string name, Enum value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            // Stores the enum's ToString text, which GetEnumValue parses back.
            _prefs[_key, name] = value.ToString();
        }
    }
}
