/*
 * Code-behind for the user detail view. Its button click forwards to the UserDetailControlModel in
 * DataContext, and does nothing if DataContext is null or of another type.
 */
using System.Windows;
using System.Windows.Controls;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaktionslogik für UserDetailControl.xaml
    /// </summary>
    public partial class UserDetailControl : UserControl
    {
        public UserDetailControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var model = DataContext as UserDetailControlModel;
            model?.DisconnectButtonClick();
        }
    }
}
