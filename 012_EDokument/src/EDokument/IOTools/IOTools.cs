/*
 * Static file helpers that wrap System.IO calls and turn failures into DiskException, with the
 * path in the message and the original exception as the inner one. Deleting a missing file does
 * nothing, creating an existing directory succeeds, and copying overwrites the target.
 */
using System;
using System.IO;

namespace EDokument.IOTools
{
    /// <summary>
    /// Práce se soubory a adresáři; chyby disku hlásí jako DiskException.
    /// </summary>
    internal static class IOTools
    {
        /// <summary>
        /// Smaže soubor; neexistující soubor není chyba.
        /// </summary>
        internal static void DeleteFile(string path)
        {
            try
            {
                // The Exists check keeps a missing file silent; any other failure, such as a
                // locked file, becomes DiskException.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                throw new DiskException(string.Format("Soubor {0} se nepodařilo smazat.", path), ex);
            }
        }

        internal static void CreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                throw new DiskException(string.Format("Adresář {0} se nepodařilo vytvořit.", path), ex);
            }
        }

        /// <summary>
        /// Zkopíruje soubor, existující cíl přepíše.
        /// </summary>
        internal static void CopyFile(string source, string destination)
        {
            string directory = Path.GetDirectoryName(destination);
            // A missing target directory is reported with its own exception type before the copy,
            // not wrapped as DiskException. A bare file name has an empty directory part and skips
            // this check.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                throw new DirectoryNotFoundUserException(string.Format("Adresář {0} neexistuje.", directory));
            }
            try
            {
                File.Copy(source, destination, true);
            }
            catch (Exception ex)
            {
                throw new DiskException(string.Format("Soubor {0} se nepodařilo zkopírovat do {1}.", source, destination), ex);
            }
        }
    }
}
