/*
 * Hosts the batch viewer control in a dialog, passes SetDavka straight through to it, and closes
 * with a Cancel result when Escape is pressed.
 */
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Prohlížec dávky.
    /// </summary>
    internal partial class DavkaEditorFrm : WizzardBaseForm2
    {
        #region Public - konstruktory, properties, events

        public DavkaEditorFrm()
        {
            InitializeComponent();
        }

        #endregion

        #region Public
        /// <summary>
        /// Call this before the form is shown, so that any parse error reaches the record panel
        /// when the control loads.
        /// </summary>
        public void SetDavka(string zp, string fileName, string content)
        {
            davkaEditorCtr1.SetDavka(zp, fileName, content);
        }
        #endregion

        private void DavkaEditorFrm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

    }
}
