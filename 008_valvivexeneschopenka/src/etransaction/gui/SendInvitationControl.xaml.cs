/*
 * Code-behind that forwards the invitation button's click, together with the host window's handle,
 * to the bound SendInvitationControlModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for SendInvitationControl.xaml
    /// </summary>
    public partial class SendInvitationControl : UserControl
    {
        public SendInvitationControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the DataContext is a SendInvitationControlModel.
            if (DataContext is SendInvitationControlModel model)
            {
                // The Win32 handle of the containing window is converted to int so that the
                // service calls can use it as the owner of any message they show.
                int hwnd = new WindowInteropHelper(Window.GetWindow(this)).Handle.ToInt32();
                model.SendButtonClick(hwnd);
            }
        }
    }
}
