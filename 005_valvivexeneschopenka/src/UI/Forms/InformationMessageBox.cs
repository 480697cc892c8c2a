/*
 * Message form built entirely in code. Each public static entry point picks an icon and an
 * optional auto-close delay, then calls the private ShowModal. ShowModal creates a new form, fills
 * it in, shows it modally and disposes it afterwards. The timer closes the form when the delay
 * runs out, and the key handler copies the message text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.eNeschopenka.UI.Forms
{
    /// <summary>
    /// Modal notice with an icon, a message label and one OK button. The text can be copied to the
    /// clipboard with Ctrl+C or Ctrl+Insert.
    /// </summary>
    internal class InformationMessageBox : Form
    {
        private readonly Label labMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
        private readonly PictureBox pictureBox1 = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        /// <summary>
        /// Used only for auto-close: it starts only when seconds &gt; 0 and is released in Dispose.
        /// </summary>
        private readonly Timer timer = new Timer();

        public InformationMessageBox()
        {
            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            pnlButtons.Controls.Add(btnOK);
            Controls.Add(labMessage);
            Controls.Add(pictureBox1);
            Controls.Add(pnlButtons);
            // One button serves as both accept and cancel, so Enter and Escape both close the
            // dialog with DialogResult.OK.
            AcceptButton = CancelButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // The chained assignment sets all three properties to false.
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 150);
            // Without KeyPreview the focused OK button would receive the keys, and the copy
            // shortcut would never reach the form.
            KeyPreview = true;
            KeyDown += InformationMessageBox_KeyDown;
            // Stopping the timer first keeps Tick from firing a second time while the form closes.
            timer.Tick += (s, e) => { timer.Stop(); Close(); };
        }

        /// <summary>
        /// Возможность отобразить информационную форму
        /// </summary>
        public static DialogResult ShowModal(IWin32Window owner, string informationText, string caption)
        {
            // Information icon with no timer, so the form stays open until the user closes it.
            return ShowModal(owner, informationText, caption, SystemIcons.Information, 0);
        }

        /// <summary>
        /// Jako ShowModal; name pojmenuje okno (pro dohledání v logu)
        /// </summary>
        public static DialogResult ShowModal(IWin32Window owner, string informationText, string caption, string name)
        {
            return ShowModal(owner, informationText, caption, SystemIcons.Information, 0, name);
        }

        /// <summary>
        /// Okno se samo zavře po seconds sekundách
        /// </summary>
        public static DialogResult ShowModalTimer(IWin32Window owner, string informationText, string caption, int seconds)
        {
            // With seconds at 0 or less, no timer is started and the form behaves like a normal
            // modal box, but with the warning icon.
            return ShowModal(owner, informationText, caption, SystemIcons.Warning, seconds);
        }

        /// <summary>
        /// icon je hodnota MessageBoxIcon (16 chyba, 48 varování, jinak informace)
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string informationText, string caption, int icon)
        {
            // Any other value falls back to Information, for example 32 or 0.
            Icon image = icon == (int)MessageBoxIcon.Error ? SystemIcons.Error : icon == (int)MessageBoxIcon.Warning ? SystemIcons.Warning : SystemIcons.Information;
            return ShowModal(owner, informationText, caption, image, 0);
        }

        public static DialogResult Show(IWin32Window owner, string informationText, string caption, MessageBoxButtons buttons)
        {
            return ShowModal(owner, informationText, caption, SystemIcons.Information, 0);
        }

        /// <summary>
        /// When no name is given, the form is named "InformationMessageBox".
        /// </summary>
        private static DialogResult ShowModal(IWin32Window owner, string informationText, string caption, Icon icon, int seconds, string name = null)
        {
            using (InformationMessageBox form = new InformationMessageBox())
            {
                form.labMessage.Text = informationText;
                form.Text = caption;
                form.Name = name ?? "InformationMessageBox";
                // Each call converts the icon into a new bitmap for this form instance.
                form.pictureBox1.Image = icon.ToBitmap();
                if (seconds > 0)
                {
                    // The delay is given in milliseconds, so 5 seconds becomes 5000.
                    form.timer.Interval = seconds * 1000;
                    form.timer.Start();
                }
                // ShowDialog blocks until the form closes. The using block then disposes the form,
                // and the timer with it, after the result is returned.
                return form.ShowDialog(owner);
            }
        }

        private void InformationMessageBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must match exactly, so Ctrl+Shift+C does not copy.
            if (e.KeyData == (Keys.C | Keys.Control) || e.KeyData == (Keys.Insert | Keys.Control))
            {
                // Only the message is copied, not the caption.
                Clipboard.SetText(this.labMessage.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not in any components container, so it is disposed here explicitly.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
