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

        public static void WriteFile(byte[] content, string path, FileMode fileMode)
        {
            using (var fs = new FileStream(path, fileMode, FileAccess.Write, FileShare.None))
                fs.Write(content, 0, content.Length);
        }
    }
}
