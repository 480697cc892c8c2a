using System.Windows.Controls;

namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    /// <summary>
    /// Náhled podání HOL: všechny vyplněné údaje podání (zdroj dat DataPn) jako dvojice název - hodnota
    /// </summary>
    public partial class HOL : UserControl
    {
        public HOL()
        {
            InitializeComponent();
        }
    }
}
