using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Tiskopisy {
    /// <summary>
    /// Interaction logic for ctr5diltiskopis.xaml
    /// </summary>
    public partial class Ctr5dilTiskopis : UserControl {
        /// <summary>
        /// No Source is set on imgPodklad in the XAML, so it stays blank until assigned.
        /// </summary>
        public Ctr5dilTiskopis() {
            InitializeComponent();
        }
    }
}
