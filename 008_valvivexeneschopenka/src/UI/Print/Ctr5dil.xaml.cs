using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Print
{
    /// <summary>
    /// Interaction logic for ctr5dil.xaml
    /// </summary>
    public partial class Ctr5dil : UserControl
    {
        /// <summary>
        /// Like Ctr4dil plus end dates, but without the final diagnosis.
        /// </summary>
        public Ctr5dil()
        {
            InitializeComponent();
        }
    }
}
