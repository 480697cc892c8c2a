/*
 * Input panel: an IČPE drop-down list and a multiline text box for the print reason, each under
 * its own label; callers read both public controls directly.
 */
using System.Windows.Forms;

namespace valvivex.eNeschopenka.UI.Forms
{
    /// <summary>
    /// Výběr pro tisk náhradních protokolů: IČPE (první položka = všechna) a zdůvodnění tisku
    /// </summary>
    public class ZduvodneniTiskuVyberCtr : UserControl
    {
        public ComboBox cbSelectIcpe = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        public TextBox teZduvodneni = new TextBox { Multiline = true, Dock = DockStyle.Fill };

        public ZduvodneniTiskuVyberCtr()
        {
            // Docked controls added later are laid out first, so this reverse order puts each
            // label above its field and leaves the remaining space to the text box.
            Controls.Add(teZduvodneni);
            Controls.Add(new Label { Text = "Zdůvodnění tisku:", Dock = DockStyle.Top });
            Controls.Add(cbSelectIcpe);
            Controls.Add(new Label { Text = "IČPE:", Dock = DockStyle.Top });
        }
    }
}
