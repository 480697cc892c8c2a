using System.Windows.Controls;

namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    /// <summary>
    /// Náhled podání PTDPN: všechny vyplněné údaje podání (zdroj dat DataPn) jako dvojice název - hodnota
    /// </summary>
    public partial class PTDPN : UserControl
    {
        public PTDPN()
        {
            InitializeComponent();
        }
    }
}
