/*
 * Code-behind whose only logic sends a create-button click to the ConflictPatientControlModel in
 * DataContext, with the hosting window's handle; with any other DataContext the click does
 * nothing.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;

    /// <summary>
    /// Interaction logic for ConflictPatientControl.xaml
    /// </summary>
    public partial class ConflictPatientControl : UserControl
    {
        public ConflictPatientControl()
        {
            this.InitializeComponent();
        }

        private void CreateButton_Click(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as ConflictPatientControlModel;
            if (model  != null)
            {
                // The native handle of the window containing this control is narrowed to int and
                // handed to the model, which passes it on to its parent.
                var windowInteropHelper = new WindowInteropHelper(System.Windows.Window.GetWindow(this));
                model.CreateButtonClick(windowInteropHelper.Handle.ToInt32());
            }
        }
    }
}
