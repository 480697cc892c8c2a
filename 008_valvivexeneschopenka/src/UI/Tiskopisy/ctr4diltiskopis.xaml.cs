using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Tiskopisy {
    /// <summary>
    /// Interaction logic for ctr4diltiskopis.xaml
    /// </summary>
    public partial class Ctr4dilTiskopis : UserControl {
        /// <summary>
        /// imgPodklad starts with no Source, so the control shows nothing until code assigns one.
        /// </summary>
        public Ctr4dilTiskopis() {
            InitializeComponent();
        }
    }
}
