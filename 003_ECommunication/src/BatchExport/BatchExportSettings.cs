using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using VALVIVEX.Tools.Exceptions;
using ECommunication.BatchExport.Exceptions;
using ECommunication.Configuration;
using ECommunication.IOTools;
using ECommunication.Properties;
using Tools = VALVIVEX.Tools;

namespace ECommunication.BatchExport {
    /// <summary>
    /// MainExportFolder is stored as the element text and the flags as attributes. SubfolderName
    /// and IsEmpty are not serialized.
    /// </summary>
    [XmlRoot("BatchExportSettings", Namespace = "", IsNullable = false)]
    [Serializable]
	public class BatchExportSettings : IBatchExportSettings, INotifyPropertyChanged {
		#region Properties

		private bool _clearNotEmptyExportFolder;
		private bool _createNewExportFolderIfNotExists;
		private bool _exportCoverLetter;
		private string _exportFolder;
		private string _subfolderName;

		/// <summary> The path to a folder where will be created all export subfolder.
		/// If this property contains an empty reference the export will fail.
		/// If the needed folder does not exist and CreateNewExportFolderIfNotExists = false the export will fail. </summary>
		[XmlText]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MainExportFolder {
			get { return _exportFolder; }
			set {
                // A whitespace-only path is stored as null, so IsEmpty and Validate treat it as
                // unset. The event fires only on a real change.
                if (value != null && (value = value.Trim()) == string.Empty)
                    value = null;
				if (_exportFolder != value) {
					_exportFolder = value;
					FirePropertyChanged("MainExportFolder");
				}
			}
		}

		/// <summary> Flag which determines whether to delete all files in the needed export folder or not. </summary>
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ClearNotEmptyExportFolder {
			get { return _clearNotEmptyExportFolder; }
			set {
				if (_clearNotEmptyExportFolder != value) {
					_clearNotEmptyExportFolder = value;
					FirePropertyChanged("ClearNotEmptyExportFolder");
				}
			}
		}

		/// <summary> Flag which determines whether to create a new export folder if the needed does not exist or not. </summary>
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CreateNewExportFolderIfNotExists {
			get { return _createNewExportFolderIfNotExists; }
			set {
				if (_createNewExportFolderIfNotExists != value) {
					_createNewExportFolderIfNotExists = value;
					FirePropertyChanged("CreateNewExportFolderIfNotExists");
				}
			}
		}

		/// <summary> Flag which determines whether or not to export the cover letter contained in both packages DAV and HIR. </summary>
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ExportCoverLetter {
			get { return _exportCoverLetter; }
			set {
				if (_exportCoverLetter != value) {
					_exportCoverLetter = value;
					FirePropertyChanged("ExportCoverLetter");
				}
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string SubfolderName {
			get { return _subfolderName; }
			set {
				if (_subfolderName != value) {
					_subfolderName = value;
					FirePropertyChanged("SubfolderName");
				}
			}
		}

		[XmlIgnore]
		internal bool IsEmpty { get { return string.IsNullOrEmpty(MainExportFolder); } }
		#endregion

		/// <summary>
		/// Flags come from the application defaults. The folder stays null, so a new instance is
		/// IsEmpty.
		/// </summary>
		public BatchExportSettings() {
			var defaults = ApplicationSettings.Instance.Defaults.Common.BatchExportSettings;
			_clearNotEmptyExportFolder = defaults.ClearNotEmptyExportFolder;
			_createNewExportFolderIfNotExists = defaults.CreateNewExportFolderIfNotExists;
			_exportCoverLetter = defaults.ExportCoverLetter;
		}

		private void FirePropertyChanged(string propertyName) { OnPropertyChanged(new PropertyChangedEventArgs(propertyName)); }

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
			var eDelegate = PropertyChanged;
			if (eDelegate != null) eDelegate(this, e);
		}

		#region Internal methods

		internal string GetFullExportFolder() {
			if (string.IsNullOrEmpty(MainExportFolder))
				throw new ArgumentNullException("MainExportFolder");
			return GetFullExportFolder(MainExportFolder, SubfolderName);
		}

		/// <summary>
		/// Adds '/', '?' and '*' to the platform's invalid path characters.
		/// </summary>
		internal static char[] GetInvalidPathChars() {
			var invalidPathChars = new List<char>() { '/', '?', '*' };
			foreach (var c in Path.GetInvalidPathChars())
				invalidPathChars.Add(c);
			return invalidPathChars.ToArray();
		}

		// vyhodi chyba, ak :
		// nastavenie hlavneho exportneho adresara je null alebo prazdna reteazec
		// hlavny exportny adresar ma nevalidne znaky
		internal void Validate() {
			if (string.IsNullOrEmpty(MainExportFolder))
				throw new BatchExportException(Resources.NOT_SPECIFIED_FOLDER_EXCEPTION);
			else if (MainExportFolder.IndexOfAny(GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(MainExportFolder))
				throw new BatchExportException(Resources.INVALID_FOLDER_NAME_EXCEPTION);
			else {
				string fullExportFolder = GetFullExportFolder(MainExportFolder, SubfolderName);
				if (fullExportFolder.IndexOfAny(GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(fullExportFolder))
					throw new BatchExportException(Resources.INVALID_FOLDER_NAME_EXCEPTION);
				// v pripade cesty typu A:\ alebo D:\ mame len jeden 2 znak zranitelny a musi byt :
				if (fullExportFolder.IndexOf(':', 2) >= 2)
					throw new BatchExportException(Resources.INVALID_FOLDER_NAME_EXCEPTION);
				// control ":" - invalid "  D:RTY7777777060117" - v pripade cesty typu A: alebo D: mame druhy 2 znak zranitelny a nesmie byt ":"
				if (fullExportFolder.Length > 2 && fullExportFolder[1] == ':' && fullExportFolder[2] != '\\')
					throw new BatchExportException(Resources.INVALID_FOLDER_NAME_EXCEPTION);
				// \\server\share teda ak hodnota zacina dvomi spatnymi lomitkami
				if (fullExportFolder.StartsWith(@"\\")) {
					int i = fullExportFolder.IndexOf('\\', 2);
					if (i < 0 || i == 2 || i == fullExportFolder.Length - 1)
						throw new UserException(Resources.INVALID_UNC_PATH);
				}
				// On a diskette only readiness is checked, because the export goes straight to the
				// main folder there.
				if (IOTools.IOTools.GetDriveIsDiskette(MainExportFolder))
					IOTools.IOTools.CheckDisketteIsReady(MainExportFolder);
				else {
					// The returned list is not used. The call is made only for any exception it
					// raises for the full export folder.
					IOTools.IOTools.GetDirectoryFiles(this.GetFullExportFolder(), new string[0]);
				}
			}
		}

		internal void SetBatchExportSettings(IBatchExportSettings iBatchExportSettings, string subfolderName) {
			// Copies every property declared on IBatchExportSettings through its setter, so
			// properties added to the interface are copied too and each real change raises
			// PropertyChanged. SubfolderName is set separately.
			foreach (PropertyDescriptor iProp in TypeDescriptor.GetProperties(typeof(IBatchExportSettings))) {
				iProp.SetValue(this, iProp.GetValue(iBatchExportSettings));
			}
			SubfolderName = subfolderName;
		}

		/// <summary>
		/// Restores the application defaults and empties the folders, with one all-properties
		/// notification at the end.
		/// </summary>
		internal void Clear() {
            var defaults = ApplicationSettings.Instance.Defaults.Common.BatchExportSettings;
            _clearNotEmptyExportFolder = defaults.ClearNotEmptyExportFolder;
            _createNewExportFolderIfNotExists = defaults.CreateNewExportFolderIfNotExists;
            _exportCoverLetter = defaults.ExportCoverLetter;
			_exportFolder = null;
			_subfolderName = null;
			FirePropertyChanged(null);
		}

		/// <summary>
		/// A bare drive needs an explicit separator, because Path.Combine("D:", "sub") gives the
		/// drive-relative "D:sub". This branch gives "D:\sub" instead. A null subfolder yields the
		/// main folder unchanged, and diskette targets never get a subfolder.
		/// </summary>
		internal static string GetFullExportFolder(string mainExportFolder, string subfolder) {
			if (string.IsNullOrEmpty(mainExportFolder) || IOTools.IOTools.GetDriveIsDiskette(mainExportFolder))
				return mainExportFolder;
			// v pripade textu typu Path.Combine("D:", "201910301_xmlGenerator_jmeno");
			// v adresare d:\201910301_xmlGenerator_jmeno
			// zaroven test pre subfolder = null nam zabezpecuje, aby to mohli tu pouzit aj operacie kde je subfolder null
			if (!string.IsNullOrEmpty(subfolder) && !string.IsNullOrEmpty(mainExportFolder) && mainExportFolder.Length == 2 && mainExportFolder.Substring(1) == ":")
				return mainExportFolder + "\\" + subfolder;
			else
				return Path.Combine(mainExportFolder, subfolder ?? string.Empty);
		}

		/// <summary>
		/// Writes the fields directly, skipping trimming and per-property events, then raises one
		/// PropertyChanged with a null name, meaning all properties.
		/// </summary>
		internal void Fill(BatchExportSettings batchExportSettings) {
			_clearNotEmptyExportFolder = batchExportSettings.ClearNotEmptyExportFolder;
			_createNewExportFolderIfNotExists = batchExportSettings.CreateNewExportFolderIfNotExists;
			_exportCoverLetter = batchExportSettings.ExportCoverLetter;
			_exportFolder = batchExportSettings.MainExportFolder;
			_subfolderName = batchExportSettings.SubfolderName;
			FirePropertyChanged(null);
		}
		#endregion
	}
}
