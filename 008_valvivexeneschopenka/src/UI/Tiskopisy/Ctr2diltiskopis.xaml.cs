using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Tiskopisy {
    /// <summary>
    /// Interaction logic for Ctr2dilaTiskopis.xaml
    /// </summary>
    public partial class Ctr2dilaTiskopis : UserControl {
        /// <summary>
        /// The XAML sets no Source on imgPodklad, so it stays blank until one is assigned.
        /// </summary>
        public Ctr2dilaTiskopis() {
            InitializeComponent();
        }
    }
}
