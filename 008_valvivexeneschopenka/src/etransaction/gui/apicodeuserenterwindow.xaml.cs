/*
 * Code-behind for a dialog that takes an API code. Save is enabled only while the box holds
 * non-whitespace text. Clicking Save hands off to the model and then closes the window. Like the
 * other windows, it calls the model's Init after the DataContext changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for ApiCodeUserEnterWindow.xaml
    /// </summary>
    public partial class ApiCodeUserEnterWindow : Window
    {
        public ApiCodeUserEnterWindow()
        {
            InitializeComponent();
            // Defers Init to DataBind priority. A DataContext that is not IModel makes the cast
            // throw.
            DataContextChanged += (s, e) => Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(() => ((IModel)DataContext).Init(Dispatcher)));
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The window closes even when the DataContext is not an ApiCodeUserEnterWindowModel, in
        /// which case nothing is saved.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is ApiCodeUserEnterWindowModel model)
            {
                model.SaveButtonClick();
            }

            Close();
        }

        /// <summary>
        /// TextChanged can fire while InitializeComponent is still loading, before SaveButton is
        /// assigned. The null check covers that case.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox && SaveButton != null)
            {
                SaveButton.IsEnabled = !string.IsNullOrWhiteSpace(textBox.Text);
            }
        }
    }
}
