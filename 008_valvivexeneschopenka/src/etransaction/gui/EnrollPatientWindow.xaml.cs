/*
 * Code-behind for the patient enrollment window. Whenever the DataContext is set, it hands the
 * model the window's dispatcher through Init, and the refresh button is forwarded to the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using valvivex.lib;
using valvivex.eneschopenka.UI;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for EnrollPatientWindow.xaml
    /// </summary>
    public partial class EnrollPatientWindow
    {
        #region Constructors

        public EnrollPatientWindow()
        {
            this.InitializeComponent();

            this.DataContextChanged += delegate (object s, DependencyPropertyChangedEventArgs e)
            {
                // Queued at DataBind priority rather than run inline, so Init, and with it the
                // first server refresh, runs after the handler returns; the DataContext must
                // implement IModel.
                Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(delegate () { ((IModel)DataContext).Init(Dispatcher); }));
            };
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes only when the DataContext is an EnrollPatientWindowModel; any other
            // context leaves the button inert.
            var model = this.DataContext as EnrollPatientWindowModel;

            if (model != null)
            {
                model.PerformRefresh();
            }
        }
        #endregion
    }
}
