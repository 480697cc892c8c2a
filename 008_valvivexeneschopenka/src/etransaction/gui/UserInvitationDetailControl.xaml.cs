/*
 * Code-behind for the invitation detail view. It only loads its XAML and adds no handlers of its
 * own.
 */
using System.Windows.Controls;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaktionslogik für UserInvitationDetailControl.xaml
    /// </summary>
    public partial class UserInvitationDetailControl : UserControl
    {
        public UserInvitationDetailControl()
        {
            InitializeComponent();
        }
    }
}
