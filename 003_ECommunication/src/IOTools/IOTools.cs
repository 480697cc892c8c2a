using System;
using System.Collections.Generic;
using System.IO;
using ECommunication.BatchExport.Exceptions;

namespace ECommunication.IOTools
{
    /// <summary>
    /// Pomocne souborove operace pro export davek.
    /// </summary>
    internal static class IOTools
    {
        /// <summary>
        /// Disketova mechanika A: nebo B:.
        /// </summary>
        public static bool GetDriveIsDiskette(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':')
                return false;
            char drive = char.ToUpperInvariant(path[0]);
            return drive == 'A' || drive == 'B';
        }

        /// <summary>
        /// Vyhodi DisketteErrorBatchExportException, neni-li disketa v mechanice pripravena.
        /// </summary>
        public static void CheckDisketteIsReady(string path)
        {
            try
            {
                if (new DriveInfo(path.Substring(0, 2)).IsReady)
                    return;
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                throw new DisketteErrorBatchExportException(ex.Message, ex);
            }
            throw new DisketteErrorBatchExportException();
        }

        /// <summary>
        /// Soubory slozky odpovidajici maskam (zadna maska = vsechny); neexistujici slozka nema soubory.
        /// </summary>
        public static string[] GetDirectoryFiles(string path, string[] masks)
        {
            if (!Directory.Exists(path))
                return new string[0];
            if (masks == null || masks.Length == 0)
                return Directory.GetFiles(path);
            var files = new List<string>();
            foreach (string mask in masks)
                files.AddRange(Directory.GetFiles(path, mask));
            return files.ToArray();
        }

        /// <summary>
        /// Zapise obsah do noveho docasneho souboru s danou priponou (vcetne tecky); vraci jeho cestu.
        /// </summary>
        public static string WriteContentToTmpFile(byte[] content, string extension)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            WriteFile(content, path, FileMode.CreateNew);
            return path;
        }

        public static void WriteFile(byte[] content, string path, FileMode fileMode)
        {
            using (var fs = new FileStream(path, fileMode, FileAccess.Write, FileShare.None))
                fs.Write(content, 0, content.Length);
        }

        /// <summary>
        /// Zapise text v danem kodovani; chybu zapisu ohlasi jako UserException s popisem operace.
        /// </summary>
        public static void WriteTextFile(System.Windows.Forms.IWin32Window owner, string operation, string content, string path, System.Text.Encoding encoding, FileMode fileMode)
        {
            WriteFile(owner, operation, encoding.GetBytes(content), path, fileMode);
        }

        /// <summary>
        /// Chybu vstupu/vystupu prevede na vyjimku s ceskym popisem (chybejici adresar, chyba disku);
        /// jinou vrati beze zmeny.
        /// </summary>
        public static Exception TranslateIOException(IOException ex)
        {
            if (ex is DirectoryNotFoundException)
                return new DirectoryNotFoundUserException(new DirectoryNotFoundUserException().Message + "\r\n" + ex.Message, ex);
            if (ex is DriveNotFoundException || ex is EndOfStreamException)
                return new DiskException(new DiskException().Message + "\r\n" + ex.Message, ex);
            return ex;
        }

        public static void WriteFile(System.Windows.Forms.IWin32Window owner, string operation, byte[] content, string path, FileMode fileMode)
        {
            try
            {
                WriteFile(content, path, fileMode);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new VALVIVEX.Tools.Exceptions.UserException(operation + "\r\n" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Nastavi jmenovku media; kde to system neumi, ohlasi UserException.
        /// </summary>
        public static void WriteVolumeLabelChecked(string drive, string label)
        {
            try
            {
                new DriveInfo(drive).VolumeLabel = label;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is PlatformNotSupportedException)
            {
                throw new VALVIVEX.Tools.Exceptions.UserException(ex.Message, ex);
            }
        }
    }
}
