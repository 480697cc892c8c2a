/*
 * Code-behind that only loads the markup-defined patient view; it holds no other logic.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PatientControl.xaml
    /// </summary>
    public partial class PatientControl : UserControl
    {
        public PatientControl()
        {
            this.InitializeComponent();
        }
    }
}
