/*
 * Writes every FileToSaveObj in the collection into one folder and returns how many were written.
 * When a file already exists, the user is asked whether to overwrite it. GetUniqueFileName picks a
 * name that no item in the collection uses yet.
 */
using System;
using System.IO;
using System.Windows.Forms;
using valvivex.eNeschopenka.UI.Components;

namespace ECommunication.FileToSave
{
  class FileToSaveCol : SortedCollection<FileToSaveObj>
  {
    public int SaveAll(IWin32Window owner, string path)
    {
      int count = 0;

      OverrideAnswer oa = OverrideAnswer.NONE;

      foreach (FileToSaveObj fts in this)
      {
        if (String.IsNullOrEmpty(fts.FileName))
          throw new ArgumentNullException("FileName");

        string path2 = System.IO.Path.Combine(path, fts.FileName);

        bool exists = File.Exists(path2);

        // After an 'always' answer no further prompts appear. A plain Yes or No covers only this
        // file, so the next existing file asks again.
        if (((oa != OverrideAnswer.ALWAYS_NO) && (oa != OverrideAnswer.ALWAYS_YES))
          && exists)
        {
          bool cAlways = false;
          DialogResult dr = UI.QuestionMessageBox.ShowModal(owner,
              String.Format(Properties.Resources.FILE_0_ALREADY_EXISTS, path2) +
              "\r\n" + Properties.Resources.OVERWRITE_FILE_QUESTION,
              Properties.Resources.QUESTION, ref cAlways, true, true);

          if (dr == DialogResult.Yes)
            oa = cAlways ? OverrideAnswer.ALWAYS_YES : OverrideAnswer.YES;
          else if (dr == DialogResult.No)
            oa = cAlways ? OverrideAnswer.ALWAYS_NO : OverrideAnswer.NO;
          else if (dr == DialogResult.Cancel)
            break;
          else
            throw new NotImplementedException(String.Format("dialogresult='{0}'", dr));
        }

        // Files that do not exist are written whatever the last answer was. Example: the first
        // file exists and the user picks No with always checked. A later missing file is still
        // saved, a later existing one is skipped, and 1 is returned.
        if (!exists || ((oa != OverrideAnswer.NO) && (oa != OverrideAnswer.ALWAYS_NO)))
        {
          fts.SaveToFile(path, FileMode.Create);
          ++count;
        }
      }

      return count;
    }

    public string GetUniqueFileName(string orgFileName)
    {
      string uniqueName = orgFileName;
      string fileNameNoExt = System.IO.Path.GetFileNameWithoutExtension(orgFileName);
      string ext = System.IO.Path.GetExtension(orgFileName);
      int uniqueInt = 0;

      // Only names held in this collection are checked, not the disk. Example: with report.pdf and
      // report1.pdf taken, the loop returns report2.pdf.
      while (FileNameExists(uniqueName))
      {
        ++uniqueInt;

        uniqueName = fileNameNoExt + uniqueInt.ToString() + ext;
      }

      return uniqueName;
    }

    private bool FileNameExists(string fileName)
    {
      foreach (FileToSaveObj fts in this)
        if (fts.FileName == fileName)
          return true;

      return false;
    }

    private enum OverrideAnswer { NONE, YES, ALWAYS_YES, NO, ALWAYS_NO }
  }
}
