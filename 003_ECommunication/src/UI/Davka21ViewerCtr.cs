/*
 * Shows a type 21 batch as text and lets the user reinterpret it in another code page. SetDavka
 * loads the batch without raising events. Later picks in the combo box go through CodePage, which
 * redraws the text and raises CodePageChanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ECommunication.HIFileObjects;

namespace ECommunication.UI
{
    /// <summary>
    /// Davka typu 21: text davky v kodove strance, kterou lze zmenit (852, 1250, 28592).
    /// </summary>
    internal class Davka21ViewerCtr : UserControl
    {
        private readonly ComboBox cmbCodePage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox txtDavka = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, Dock = DockStyle.Top, Font = new Font(FontFamily.GenericMonospace, 9f) };
        private string _content;
        private int _codePage;

        public event PropertyChangedEventHandler CodePageChanged;

        public Davka21ViewerCtr()
        {
            cmbCodePage.Items.AddRange(new object[] { 852, 1250, 28592 });
            cmbCodePage.SelectedIndexChanged += (s, e) => { CodePage = (int)cmbCodePage.SelectedItem; };
            Controls.Add(txtDavka);
            Controls.Add(cmbCodePage);
        }

        /// <summary>
        /// Kodova stranka, ve ktere byl text davky precten (852); text se ukazuje prevedeny do ni.
        /// </summary>
        public int CodePage
        {
            get { return _codePage; }
            set
            {
                // This check also ends the loop with the combo box: setting SelectedItem below
                // fires SelectedIndexChanged, which calls this setter again with the same value.
                if (_codePage == value)
                    return;
                _codePage = value;
                cmbCodePage.SelectedItem = value;
                ShowContent();
                if (CodePageChanged != null)
                    CodePageChanged(this, new PropertyChangedEventArgs("CodePage"));
            }
        }

        internal void SetDavka(Davka21 davka, int codePage)
        {
            _content = davka.ToString();
            // The field is set before the combo box, so the selection change this triggers finds
            // an equal value and neither redraws nor raises CodePageChanged.
            _codePage = codePage;
            cmbCodePage.SelectedItem = codePage;
            ShowContent();
        }

        private void ShowContent()
        {
            if (_content == null)
                return;
            // The text is turned back into bytes with 852 and decoded with the chosen page. With
            // 852 it shows unchanged; 1250 or 28592 show what the same bytes mean there.
            txtDavka.Text = Encoding.GetEncoding(_codePage).GetString(Encoding.GetEncoding(852).GetBytes(_content));
            // Sized to the line count plus two, e.g. 10 lines give 12 font heights.
            txtDavka.Height = (txtDavka.Lines.Length + 2) * txtDavka.Font.Height;
        }
    }
}
