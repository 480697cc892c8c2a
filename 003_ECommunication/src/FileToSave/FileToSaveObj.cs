/*
 * Holds one named byte payload and writes it into a given folder under its own FileName, throwing
 * on an empty folder or name.
 */
using System;
using System.IO;
using ECommunication.IOTools;
using System.ComponentModel;

namespace ECommunication.FileToSave
{
  class FileToSaveObj
  {
    public string FileName { get; set; }
    [Browsable(false)]
    public byte[] FileContent { get; set; }

    public void SaveToFile(string path, FileMode fileMode)
    {
      if (String.IsNullOrEmpty(path))
        throw new ArgumentNullException("path");

      if (String.IsNullOrEmpty(FileName))
        throw new ArgumentNullException("FileName");

      string path2 = System.IO.Path.Combine(path, FileName);
      IOTools.IOTools.WriteFile(FileContent, path2, fileMode);
    }
  }
}
