using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Tiskopisy {
    /// <summary>
    /// Interaction logic for Ctr2dilbTiskopis.xaml
    /// </summary>
    public partial class Ctr2dilbTiskopis : UserControl {
        /// <summary>
        /// imgPodklad has no Source in the XAML and stays empty until code assigns one.
        /// </summary>
        public Ctr2dilbTiskopis() {
            InitializeComponent();
        }
    }
}
