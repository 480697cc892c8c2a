using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Print
{
    /// <summary>
    /// Interaction logic for ctr4dil.xaml
    /// </summary>
    public partial class Ctr4dil : UserControl
    {
        /// <summary>
        /// Last row is the injury flags; no outing or end-date rows.
        /// </summary>
        public Ctr4dil()
        {
            InitializeComponent();
        }
    }
}
