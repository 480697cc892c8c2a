/*
 * Code-behind for the licence-violation banner. Its button opens ActivateModulWindow modally for
 * the bound model's product and integration system. Only when that dialog returns true does it ask
 * the model to activate demo mode.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for LicenceViolationControl.xaml
    /// </summary>
    public partial class LicenceViolationControl : UserControl
    {
        public LicenceViolationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing when the DataContext is not a LicenceViolationControlModel.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is LicenceViolationControlModel model)
            {
                // Setting Owner to the hosting window keeps the dialog in front of it and ties
                // their lifetimes.
                var dialog = new ActivateModulWindow(model.Product, model.IntegrationSystemCode)
                {
                    Owner = Window.GetWindow(this)
                };

                bool? result = dialog.ShowDialog();

                // ActivateModulWindow sets DialogResult to true only from its default button.
                // Closing the window or clicking another button leaves the result false or null.
                if (result.HasValue && result.Value)
                {
                    model.ActivateDemo();
                }
            }
        }
    }
}
