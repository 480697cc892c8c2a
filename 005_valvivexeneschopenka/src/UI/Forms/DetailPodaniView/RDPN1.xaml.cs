using System.Windows.Controls;

namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    /// <summary>
    /// Náhled podání RDPN1: všechny vyplněné údaje podání (zdroj dat DataPn) jako dvojice název - hodnota
    /// </summary>
    public partial class RDPN1 : UserControl
    {
        public RDPN1()
        {
            InitializeComponent();
        }
    }
}
