/*
 * Code-behind that passes the send button click to its model and, on each data context change,
 * gives the model a callback that sets the expander's open state; other data context types are
 * ignored.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.etransaction.gui
{
	public partial class ApiCodeUserEnterControl : UserControl
	{
		public ApiCodeUserEnterControl()
		{
			this.InitializeComponent();
		}

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var model = DataContext as ApiCodeUserEnterControlModel;

            if (model == null) return;
            model.SendButtonClick();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var model = DataContext as ApiCodeUserEnterControlModel;

            if (model == null) return;
            // Assigning replaces any earlier callback on that model.
            model.ExpanderChanged = (newState => this.expander.IsExpanded = newState);
        }
    }
}
