/*
 * WPF user control code-behind whose constructor only loads the layout defined in its XAML markup.
 */
using valvivex.eNeschopenka.Threads;
using System.Windows.Controls;

namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    /// <summary>
    /// Interaction logic for ZOLUSU.xaml
    /// </summary>
    public partial class ZOLUSU : UserControl
    {
        public ZOLUSU()
        {
            InitializeComponent();
        }
    }
}
