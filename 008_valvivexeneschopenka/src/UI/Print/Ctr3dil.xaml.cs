using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Print
{
    /// <summary>
    /// Interaction logic for ctr3dil.xaml
    /// </summary>
    public partial class Ctr3dil : UserControl
    {
        /// <summary>
        /// Same rows as Ctr2dila, minus the end-date and diagnosis row.
        /// </summary>
        public Ctr3dil()
        {
            InitializeComponent();
        }
    }
}
