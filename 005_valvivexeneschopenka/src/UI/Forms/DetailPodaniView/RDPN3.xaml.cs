using System.Windows.Controls;

namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    /// <summary>
    /// Náhled podání RDPN3: všechny vyplněné údaje podání (zdroj dat DataPn) jako dvojice název - hodnota
    /// </summary>
    public partial class RDPN3 : UserControl
    {
        public RDPN3()
        {
            InitializeComponent();
        }
    }
}
