/*
 * Static helpers for the BIS features. TestMode and TestDB allow an action only if the BIS mode
 * flag is set and the database schema is recent enough, and they show a message box when it is
 * blocked. Three file-dialog helpers let the user choose a JSON file to save or open; each shows
 * its dialog again until the user accepts or cancels it. HasWritePermissionOnDir evaluates the
 * current Windows user's access rules on a folder. None of the helpers keep state of their own;
 * the flags come from Globals.
 */
using valvivex.eneschopenka.logger;
using valvivex.eNeschopenka.UI.Forms;
using VALVIVEX.Tools;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public static class BISTools
    {
        /// <summary>
        /// Проверить включен ли режим B.I.S.
        /// </summary>
        /// <returns>В случае false на экране будет сообщение.</returns>
        public static bool TestMode(object holder)
        {
            if (!Globals.BISmode)
            {
                Logger.Info(MethodBase.GetCurrentMethod(), new LoggerParams("SolutionBIS.TestMode", "BisMode not activate"));
                InformationMessageBox.ShowModal(null, "Akce není dostupná. Není nastaven režim pro B.I.S.", "VALVIVEX eNeschopenka");
            }
            // The && short-circuits, so TestDB and its message run only when BIS mode is on, and
            // the user sees at most one message.
            return Globals.BISmode && TestDB(holder);
        }
        public static bool TestDB(object holder)
        {
            // Schema version 4 or higher is required; e.g. version 3 shows the message and returns
            // false.
            if (Globals.DbVersion < 4)
            {
                Logger.Info(MethodBase.GetCurrentMethod(), new LoggerParams("SolutionBIS.TestMode", "BisMode not activate"));
                InformationMessageBox.ShowModal(null, "VALVIVEX Server nemá aktualizované databázové schéma.\nAkce nebude provedena.", "VALVIVEX eNeschopenka");
            }
            return Globals.DbVersion >= 4;
        }
        /// <summary>
        /// Выбор пути сохранения и имени файла (JSON)
        /// </summary>
        /// <param name="initialPath">Папка выбора файла для записи</param>
        /// <param name="defaultFileName"></param>
        /// <returns></returns>
        [STAThread]
        public static string SelectPathToSave(ref string initialPath, string defaultFileName = "epnCssz_{0}.json")
        {
            string fileName = null;
            // {0} receives the current date formatted as "yyyMMdd", meaning the year (at least
            // three digits), month and day, so the default name becomes epnCssz_ followed by those
            // digits and .json.
            defaultFileName = string.Format(defaultFileName, DateTime.Now.ToString("yyyMMdd"));

            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.InitialDirectory = initialPath;
                saveFileDialog.Filter = "Json files (*.json)|*.json|All files (*.*)|*.*";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = defaultFileName;
                saveFileDialog.Title = "Výběr uložení souboru ...";

                // Only OK and Cancel end the loop; any other dialog result shows the dialog again.
                // Cancel gives an empty string, so the result is never null.
                while (fileName == null)
                {
                    DialogResult result = saveFileDialog.ShowDialog();
                    if (result == DialogResult.OK || result == DialogResult.Cancel)
                    {
                        if (result == DialogResult.OK)
                        {
                            fileName = saveFileDialog.FileName;
                            // On OK the chosen folder is written back through the ref parameter,
                            // so a caller that passes it again starts in that folder.
                            initialPath = System.IO.Path.GetDirectoryName(fileName);
                        }
                        else
                        { fileName = ""; }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Выбор файла для открытия (JSON)
        /// </summary>
        /// <param name="initialPath">Папка выбора файла для открытия</param>
        /// <param name="defaultFileName"></param>
        /// <returns></returns>
        [STAThread]
        public static string OpenFile(ref string initialPath, string defaultFileName = "epnCssz_{0}.json")
        {
            string fileName = null;

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = initialPath;
                // The mask with * in place of {0} becomes the first filter, so with the default
                // only files matching epnCssz_*.json are listed at first.
                openFileDialog.Filter = "Json files (*.json)|" + string.Format(defaultFileName, "*") + "|All files (*.*)|*.*";
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = true;
                // The preselected file name uses the same date digits as SelectPathToSave.
                openFileDialog.FileName = string.Format(defaultFileName, DateTime.Now.ToString("yyyMMdd"));
                openFileDialog.Title = "Výběr otevření souboru ...";

                while (fileName == null)
                {
                    DialogResult result = openFileDialog.ShowDialog();
                    if (result == DialogResult.OK || result == DialogResult.Cancel)
                    {
                        if (result == DialogResult.OK)
                        {
                            fileName = openFileDialog.FileName;
                            initialPath = System.IO.Path.GetDirectoryName(fileName);
                        }
                        else
                        { fileName = ""; }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Uses the same loop as the other dialogs and builds its filter from the mask as OpenFile
        /// does; initialPath is not a ref parameter, so the caller does not see the folder chosen
        /// on OK.
        /// </summary>
        [STAThread]
        public static string SaveFile(string initialPath,
            string defaultFileName = "resultCssz_{0}.json")
        {
            string fileName = null;

            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.InitialDirectory = initialPath;
                saveFileDialog.Filter = "Json files (*.json)|" + string.Format(defaultFileName, "*") + "|All files (*.*)|*.*";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = string.Format(defaultFileName, DateTime.Now.ToString("yyyMMdd"));
                saveFileDialog.Title = "Uložit...";

                while (fileName == null)
                {
                    DialogResult result = saveFileDialog.ShowDialog();
                    if (result == DialogResult.OK || result == DialogResult.Cancel)
                    {
                        if (result == DialogResult.OK)
                        {
                            fileName = saveFileDialog.FileName;
                            initialPath = System.IO.Path.GetDirectoryName(fileName);
                        }
                        else
                        { fileName = ""; }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Проверка прав на запись по указанному пути в соотвествии с прилинкованными к текущему windows userу правам.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool HasWritePermissionOnDir(string path)
        {
            // A null or empty path gives false before any access control is read; a folder that
            // does not exist makes GetAccessControl throw.
            if (string.IsNullOrEmpty(path))
            { return false; }

            bool hasWriteAccess = false;
            bool denied = false;
            DirectorySecurity ds = Directory.GetAccessControl(path);
            if (ds == null)
            { return false; }

            // Reads both explicit and inherited rules, with identities as SIDs, so they can be
            // compared with the user's SID and group membership.
            AuthorizationRuleCollection rules = ds.GetAccessRules(true, true, typeof(SecurityIdentifier));
            if (rules == null) { return false; }

            #region Check the current overall rights.

            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            foreach (FileSystemAccessRule rule in rules)
            {
                // A rule applies if it names the user's own SID or any group the user belongs to.
                if (identity.User.Equals(rule.IdentityReference) || principal.IsInRole((SecurityIdentifier)rule.IdentityReference))
                {
                    // All bits of the composite Write right must be in the rule; a rule that
                    // grants only some of them, such as append, is ignored.
                    if ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                    {
                        if (rule.AccessControlType == AccessControlType.Allow)
                            hasWriteAccess = true;
                        else if (rule.AccessControlType == AccessControlType.Deny)
                            denied = true;
                    }
                }
            }

            #endregion Check the current overall rights.

            // Any matching Deny outweighs any Allow; e.g. an Allow for a group plus a Deny for the
            // user gives false, and having no matching rule at all also gives false.
            return hasWriteAccess && !denied;
        }
    }
}
