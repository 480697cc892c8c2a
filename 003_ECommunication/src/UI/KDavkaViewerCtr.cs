/*
 * The control shows the text of a batch read-only, in a monospace multiline box without word wrap,
 * and estimates the height needed to show all of its lines.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Text jedne davky pismem pevne sirky.
    /// </summary>
    internal class KDavkaViewerCtr : UserControl
    {
        private readonly TextBox txtDavka = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), ScrollBars = ScrollBars.Horizontal };

        public KDavkaViewerCtr()
        {
            Controls.Add(txtDavka);
        }

        public void SetDavka(string content)
        {
            txtDavka.Text = content;
        }

        public int GetPreferredHeight()
        {
            // The estimate is two line heights more than the number of lines; for example, 10
            // lines with a font height of 14 give 12 × 14 = 168.
            return (txtDavka.Lines.Length + 2) * txtDavka.Font.Height;
        }
    }
}
