/*
 * Code-behind for a window that edits a user and workspace enrollment. All work goes through the
 * model in DataContext. Whenever the DataContext changes, the model's Init is queued on the
 * dispatcher. Each button handler casts DataContext to EnrollUserAndWorkspaceWindowModel and
 * silently does nothing when it is another type.
 */
using valvivex.lib;
using System.Windows;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for EnrollUserAndWorkspaceWindow.xaml
    /// </summary>
    public partial class EnrollUserAndWorkspaceWindow : Window
    {
        public EnrollUserAndWorkspaceWindow()
        {
            InitializeComponent();
            // BeginInvoke at DataBind priority runs Init after this event handler has returned.
            // When the queued call runs, DataContext must be a non-null IModel, or the cast or the
            // Init call throws.
            DataContextChanged += (s, e) =>
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, (System.Action)delegate () {
                    ((IModel)DataContext).Init(Dispatcher);
                });
            };
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ChangeApiKey_Click(object sender, RoutedEventArgs e)
        {
            var userControlModel = DataContext as EnrollUserAndWorkspaceWindowModel;
            if (userControlModel != null)
            {
                // ShowDialog blocks here, so Refresh(false) below runs only after the API-code
                // dialog has been closed.
                new ApiCodeUserEnterWindow()
                {
                    DataContext = userControlModel.ApiCodeUserEnterModel,
                    Owner = Window.GetWindow(this)
                }.ShowDialog();
                userControlModel.Refresh(false);
            }
        }

        private void NavodButton_Click(object sender, RoutedEventArgs e)
        {
            var userControlModel = DataContext as EnrollUserAndWorkspaceWindowModel;
            // The null-conditional call skips ShowNavod when DataContext is not this model type.
            userControlModel?.ShowNavod();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            var userControlModel = DataContext as EnrollUserAndWorkspaceWindowModel;
            if (userControlModel != null)
            {
                userControlModel.RefreshButtonPressed();
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var userControlModel = DataContext as EnrollUserAndWorkspaceWindowModel;
            userControlModel?.Save();
        }
    }
}
