/*
 * Builds a modal message box with text, an optional system icon, a "do not show again" checkbox
 * and a chosen set of buttons. ShowModal shows it and returns the DialogResult of the button that
 * closed it. It also writes the checkbox state back through the ref parameter for any result, so
 * callers can remember the choice.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Zprava s tlacitky a zaskrtavatkem "tuto zpravu jiz nezobrazovat".
    /// </summary>
    internal class SuppressibleMessageBox : FormBase
    {
        private readonly Label lblText = new Label { Dock = DockStyle.Fill };
        private readonly CheckBox chbSuppress = new CheckBox { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };

        private SuppressibleMessageBox(string text, string caption, string checkBoxText, SuppressibleMessageBoxButtons buttons,
            SuppressibleMessageBoxIcon icon, SuppressibleMessageBoxDefaultButton defaultButton, string helpParam, bool checkBoxChecked)
        {
            Text = caption;
            Size = new Size(460, 220);
            lblText.Text = text;
            // A null checkbox text falls back to the resource text, while an empty string is used
            // as it is.
            chbSuppress.Text = checkBoxText ?? Properties.Resources.DO_NOT_SHOW_AGAIN;
            chbSuppress.Checked = checkBoxChecked;
            HelpParam = helpParam;
            Controls.Add(lblText);
            Controls.Add(chbSuppress);
            Controls.Add(pnlButtons);
            if (icon != SuppressibleMessageBoxIcon.None)
            {
                // Any icon other than None, Error or Warning is shown as Information.
                Icon systemIcon = icon == SuppressibleMessageBoxIcon.Error ? SystemIcons.Error
                    : icon == SuppressibleMessageBoxIcon.Warning ? SystemIcons.Warning : SystemIcons.Information;
                // The label fills the space and was added first, so the picture takes a left strip
                // beside the text.
                Controls.Add(new PictureBox { Dock = DockStyle.Left, Width = 40, Image = systemIcon.ToBitmap(), SizeMode = PictureBoxSizeMode.CenterImage });
            }
            Button[] added;
            // Each case lists its buttons left to right. For OKCancel the panel first holds OK,
            // Cancel; after the reversal below it holds Cancel, OK, and right-to-left flow then
            // shows OK on the left and Cancel on the right.
            switch (buttons)
            {
                case SuppressibleMessageBoxButtons.OKCancel:
                    added = new[] { AddButton(Properties.Resources.BUTTON_OK, DialogResult.OK), AddButton(Properties.Resources.CANCEL, DialogResult.Cancel) };
                    break;
                case SuppressibleMessageBoxButtons.YesNoCancel:
                    added = new[] { AddButton(Properties.Resources.YES, DialogResult.Yes), AddButton(Properties.Resources.NO, DialogResult.No), AddButton(Properties.Resources.CANCEL, DialogResult.Cancel) };
                    break;
                case SuppressibleMessageBoxButtons.YesNo:
                    added = new[] { AddButton(Properties.Resources.YES, DialogResult.Yes), AddButton(Properties.Resources.NO, DialogResult.No) };
                    break;
                // The plain OK button is also used for any button value not listed above.
                default:
                    added = new[] { AddButton(Properties.Resources.BUTTON_OK, DialogResult.OK) };
                    break;
            }
            // tlacitka zprava doleva: poradi v panelu obratit
            for (int i = 0; i < added.Length; i++)
                pnlButtons.Controls.SetChildIndex(added[i], added.Length - 1 - i);
            // The default button is chosen by index and clamped to the last one. For example, a
            // value of 2 with YesNo gives Math.Min(2, 1) = 1, so No becomes the default.
            AcceptButton = added[System.Math.Min((int)defaultButton, added.Length - 1)];
        }

        private Button AddButton(string text, DialogResult result)
        {
            Button btn = new Button { Text = text, DialogResult = result };
            // Buttons are added in the order given. The constructor then reorders them in the
            // panel so they display left to right.
            pnlButtons.Controls.Add(btn);
            return btn;
        }

        public static DialogResult ShowModal(IWin32Window owner, string text, string caption, string checkBoxText,
            SuppressibleMessageBoxButtons buttons, SuppressibleMessageBoxIcon icon, SuppressibleMessageBoxDefaultButton defaultButton,
            string helpParam, ref bool checkBoxChecked)
        {
            using (SuppressibleMessageBox box = new SuppressibleMessageBox(text, caption, checkBoxText, buttons, icon, defaultButton, helpParam, checkBoxChecked))
            {
                DialogResult result = box.ShowDialog(owner);
                // The checkbox is read before the form is disposed at the end of the using block,
                // whichever button closed it.
                checkBoxChecked = box.chbSuppress.Checked;
                return result;
            }
        }
    }
}
