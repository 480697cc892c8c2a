/*
 * Code-behind that only loads the used-doctor control's XAML, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for useddoctorcontrol.xaml
    /// </summary>
    public partial class UsedDoctorControl : UserControl
    {
        public UsedDoctorControl()
        {
            InitializeComponent();
        }
    }
}
