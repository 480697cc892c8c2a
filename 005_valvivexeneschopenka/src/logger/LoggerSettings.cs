/*
 * Logging options held in one shared instance and loaded from an XML file next to the assembly.
 * Load copies a freshly deserialized object onto that instance and, once the file exists, starts a
 * watcher that reports changes to Logger.ConfigChanged. Save writes the current values back, and
 * CurrentFile counts existing log files to number the next one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace valvivex.eneschopenka.logger
{
    /// <summary>
    /// Nastavení logování: čte se ze souboru "valvivex.eNeschopenka.logger.xml" vedle knihovny; soubor je hlídán
    /// a při změně znovu načten. Bez souboru se loguje jen výjimka a varování.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LoggerSettings
    {
        [XmlIgnore]
        public static LoggerSettings Settings { get; } = new LoggerSettings();

        public bool LoggedException { get; set; } = true;
        public bool LoggedWarning { get; set; } = true;
        public bool LoggedHint { get; set; }
        public bool LoggedInfo { get; set; }
        public bool LoggedInputMethod { get; set; }
        public bool LoggedResultMethod { get; set; }
        public bool LoggedParams { get; set; }
        public bool LoggedSeparator { get; set; }
        public bool LoggedMemory { get; set; }
        public bool LoggedHttpRequest { get; set; }
        public bool LoggedHttpResponse { get; set; }
        public bool CompressLog { get; set; }
        public string PathLog { get; set; } = string.Empty;
        public long SizeMbOneLog { get; set; } = 5;

        private FileSystemWatcher watcher;

        private static string ConfigFile { get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "valvivex.eNeschopenka.logger.xml"); } }

        public void Load()
        {
            if (File.Exists(ConfigFile))
            {
                // Read or parse errors are swallowed, and the current values are kept.
                try
                {
                    LoggerSettings loaded;
                    using (var f = File.OpenRead(ConfigFile))
                        loaded = (LoggerSettings)new XmlSerializer(typeof(LoggerSettings)).Deserialize(f);
                    // Every public instance property is copied from the deserialized object, so
                    // code holding Settings sees the new values. Properties missing from the file
                    // take their initializer defaults, not their previous values.
                    foreach (PropertyInfo p in typeof(LoggerSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        p.SetValue(this, p.GetValue(loaded));
                }
                catch (Exception) { }
                // The watcher is created only once, and only if the file exists when Load runs;
                // ReleaseWatches clears it so that a later Load creates a new one.
                if (watcher == null)
                {
                    watcher = new FileSystemWatcher(Path.GetDirectoryName(ConfigFile), Path.GetFileName(ConfigFile));
                    watcher.Changed += Logger.ConfigChanged;
                    watcher.EnableRaisingEvents = true;
                }
            }
        }

        public void Save()
        {
            // File.Create overwrites the file; while the watcher is active, this write can raise
            // its Changed event.
            using (var f = File.Create(ConfigFile))
                new XmlSerializer(typeof(LoggerSettings)).Serialize(f, this);
        }

        public void ReleaseWatches()
        {
            watcher?.Dispose();
            watcher = null;
        }

        /// <summary>
        /// Další volné pořadové číslo archivu: počet souborů dne s danou příponou + 1
        /// </summary>
        public int CurrentFile(string pathMask, string fileMask, string extension)
        {
            // Backslashes become the platform separator before the directory is taken, and a
            // missing or empty directory gives 1. For example, two files matching fileMask plus
            // extension give 3.
            string dir = Path.GetDirectoryName(pathMask.Replace('\\', Path.DirectorySeparatorChar));
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return 1;
            return Directory.GetFiles(dir, fileMask + extension).Length + 1;
        }
    }
}
