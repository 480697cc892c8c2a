using System;
using System.Windows.Forms;
using EDokument.Properties;

namespace EDokument.Tools.UI.Common
{
    /// <summary>
    /// Společné služby oken modulu.
    /// </summary>
    internal static class FormBase
    {
        /// <summary>
        /// Zobrazí chybu uživateli (hlášení výjimky a vnitřních výjimek) a zapíše ji do trasování.
        /// </summary>
        public static void ShowError(IWin32Window dlgOwner, Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            TraceHelper.WriteLine(null, "x", "ShowError", exception);
            string message = exception.Message;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                message += Environment.NewLine + inner.Message;
            }
            MessageBox.Show(dlgOwner, message, Resources.NAME_MODUL, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
