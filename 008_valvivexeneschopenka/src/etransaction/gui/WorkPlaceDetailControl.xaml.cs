/*
 * Code-behind for the workplace detail view. One handler forwards a disconnect to the
 * WorkplaceDetailControlModel in DataContext. The other opens the patient-import dialog for the
 * model's integration system, owned by the window that holds this control.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaktionslogik für WorkPlaceDetailControl.xaml
    /// </summary>
    public partial class WorkPlaceDetailControl : UserControl
    {
        public WorkPlaceDetailControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var model = DataContext as WorkplaceDetailControlModel;
            model?.DisconnectButtonClick();
        }

        private void SynchronizeButton_Click(object sender, RoutedEventArgs e)
        {
            var model = DataContext as WorkplaceDetailControlModel;
            if (model != null)
            {
                var window = Window.GetWindow(this);
                // ShowDialog blocks until the dialog closes, which its buttons do after calling
                // the model.
                ImportPatientsDialogBuilder.Create(model.IntegrationSystemCode).Build(model, window).ShowDialog();
            }
        }
    }
}
