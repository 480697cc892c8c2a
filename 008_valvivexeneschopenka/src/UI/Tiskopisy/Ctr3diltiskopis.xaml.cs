using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Tiskopisy {
    /// <summary>
    /// Interaction logic for Ctr3diltiskopis.xaml
    /// </summary>
    public partial class Ctr3dilTiskopis : UserControl {
        /// <summary>
        /// The XAML leaves imgPodklad without a Source, so nothing shows until one is set.
        /// </summary>
        public Ctr3dilTiskopis() {
            InitializeComponent();
        }
    }
}
