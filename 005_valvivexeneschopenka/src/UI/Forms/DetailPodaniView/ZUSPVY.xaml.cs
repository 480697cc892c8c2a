/*
 * WPF user control code-behind whose constructor only loads the layout defined in its XAML markup.
 */
using valvivex.eNeschopenka.Threads;
using System.Windows.Controls;

namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    /// <summary>
    /// Interaction logic for ZUSPVY.xaml
    /// </summary>
    public partial class ZUSPVY : UserControl
    {
        public ZUSPVY()
        {
            InitializeComponent();
        }
    }
}
