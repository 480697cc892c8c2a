using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Print
{
    /// <summary>
    /// Interaction logic for ctr2dila.xaml
    /// </summary>
    public partial class Ctr2dila : UserControl
    {
        /// <summary>
        /// Only layout with both outing times and the final diagnosis.
        /// </summary>
        public Ctr2dila()
        {
            InitializeComponent();
        }
    }
}
