/*
 * Zips log files one by one, each into an archive beside the original with the same name and a
 * .zip extension, then deletes the original.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace valvivex.eneschopenka.logger
{
    /// <summary>
    /// Komprimuje archivované soubory logu do zip (při zapnutém CompressLog)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class LoggerCleaner : IDisposable
    {
        public int Result { get; private set; }

        /// <summary>
        /// Zabalí starší archivy logu (soubory *_N.log v adresáři logu) a původní smaže
        /// </summary>
        public void FindAndCompressOldLog()
        {
            // An empty PathLog means the application base directory is used; a missing directory
            // ends the scan without error.
            string dir = string.IsNullOrEmpty(LoggerSettings.Settings.PathLog) ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(LoggerSettings.Settings.PathLog);
            if (!Directory.Exists(dir)) return;
            foreach (string file in Directory.GetFiles(dir, "*_*_*.log"))
                Compress(file);
        }

        public void CompressAndCleanLog(LoggerStream stream, string archivedFile, bool compressCurrentFile)
        {
            // Compresses only when all three hold: the caller asks for it, CompressLog is on, and
            // the file still exists.
            if (compressCurrentFile && LoggerSettings.Settings.CompressLog && File.Exists(archivedFile))
                Compress(archivedFile);
        }

        public void ReceiveResult(int result)
        {
            Result = result;
        }

        private static void Compress(string file)
        {
            string zip = Path.ChangeExtension(file, ".zip");
            // An existing zip ends the call before the delete step, so the log file stays where it
            // is.
            if (File.Exists(zip)) return;
            // The using block closes the archive before the original is deleted, so a failure
            // while zipping leaves the log file in place.
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                archive.CreateEntryFromFile(file, Path.GetFileName(file));
            File.Delete(file);
        }

        public void Dispose()
        {
        }
    }
}
