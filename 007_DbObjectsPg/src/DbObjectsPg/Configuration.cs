/*
 * Gives per-object access to the shared settings store in ConfigurationBase. Each instance is
 * bound to one object name, and its indexer reads, writes or deletes named values under that name.
 * Changes are saved at once unless SaveImmediately is turned off.
 */
using Zalnerix;
using Zalnerix.Configuration;
using Npgsql;
using System;
using System.ComponentModel;

namespace DbObjectsPg {
	public class Configuration : ConfigurationBase, IConfiguration {
		#region Fields

		protected string _objectName;
		private bool _saveImmediately = true;

		#endregion

		protected Configuration(string objectName) {
			if (objectName == null) {
				throw new ArgumentNullException("objectName");
			}
			if (objectName == string.Empty) {
				throw new ArgumentException("Argument is empty string", "objectName");
			}
			_objectName = objectName;
		}

		#region Properties

		[DefaultValue(true)]
		public bool SaveImmediately {
			get { return _saveImmediately; }
			set { _saveImmediately = value; }
		}

		public object this[string configName] {
			get { return GetValue(_objectName, configName); }
			set {
				// Assigning null or DBNull removes the stored setting rather than saving a null
				// value.
				if (value == null || value is System.DBNull) {
					DeleteValue(_objectName, configName, SaveImmediately);
				} else {
					SetValue(_objectName, configName, value, SaveImmediately);
				}
			}
		}
		#endregion

		public static Configuration ForKeyword(string keyword) {
			return new Configuration(keyword);
		}

		/// <summary>
		/// Returns null, not an instance, when the object has no configuration key.
		/// </summary>
		public static Configuration ForObject(IConfigurable obj) {
			if (obj.ConfigurationKey != null) {
				return new Configuration(obj.ConfigurationKey);
			}
			return null;
		}

		public static Configuration ForType(Type objType) {
			// Uses the simple type name, so same-named types from different namespaces share
			// settings.
			return new Configuration(objType.Name);
		}

		public void DeleteAll() {
			ClearObject(_objectName, SaveImmediately);
		}
	}
}
