/*
 * Modal Yes/No question, optionally with Cancel and a 'use always' check box. ShowModal builds the
 * form and shows it, then copies the check box state back through the ref argument before the form
 * is disposed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Otazka Ano/Ne (pripadne Storno) se zaskrtavatkem "pouzit i priste".
    /// </summary>
    internal class QuestionMessageBox : FormBase
    {
        private readonly Label lblText = new Label();
        private readonly CheckBox chbAlways = new CheckBox();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();

        /// <summary>
        /// Each button carries its DialogResult, so a click closes the modal dialog with that
        /// result. Esc closes the form only when showCancel makes Cancel the CancelButton.
        /// </summary>
        private QuestionMessageBox(string text, string caption, bool always, bool showAlways, bool showCancel)
        {
            Text = caption;
            Size = new Size(460, 200);
            lblText.Text = text;
            lblText.Dock = DockStyle.Fill;
            chbAlways.Text = Properties.Resources.USE_ALWAYS;
            chbAlways.Checked = always;
            chbAlways.Visible = showAlways;
            chbAlways.Dock = DockStyle.Bottom;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 32;
            AddButton(Properties.Resources.YES, DialogResult.Yes);
            AddButton(Properties.Resources.NO, DialogResult.No);
            if (showCancel)
                CancelButton = AddButton(Properties.Resources.CANCEL, DialogResult.Cancel);
            Controls.Add(lblText);
            Controls.Add(chbAlways);
            Controls.Add(pnlButtons);
        }

        private Button AddButton(string text, DialogResult result)
        {
            Button btn = new Button { Text = text, DialogResult = result };
            pnlButtons.Controls.Add(btn);
            return btn;
        }

        public static DialogResult ShowModal(IWin32Window owner, string text, string caption, ref bool always, bool showAlways, bool showCancel)
        {
            using (QuestionMessageBox box = new QuestionMessageBox(text, caption, always, showAlways, showCancel))
            {
                DialogResult result = box.ShowDialog(owner);
                // The check box is read whichever button closed the dialog. When showAlways is
                // false the box is hidden, and the input value comes back unchanged.
                always = box.chbAlways.Checked;
                return result;
            }
        }
    }
}
