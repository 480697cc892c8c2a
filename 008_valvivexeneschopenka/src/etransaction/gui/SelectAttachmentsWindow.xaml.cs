/*
 * Dialog window for choosing attachments. Whenever its DataContext changes, it schedules the
 * model's Init on its own dispatcher. OK sets DialogResult to true and closes the window only when
 * the context is a SelectAttachmentsWindowModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for SelectAttachmentsWindow.xaml
    /// </summary>
    public partial class SelectAttachmentsWindow : Window
    {
        public SelectAttachmentsWindow()
        {
            InitializeComponent();
            DataContextChanged += (object s, DependencyPropertyChangedEventArgs e) =>
            {
                // BeginInvoke at DataBind priority runs Init after the change event returns. The
                // cast requires every new DataContext to implement IModel.
                Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new System.Action(() =>
                {
                    ((IModel)DataContext).Init(Dispatcher);
                }));
            };
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SelectAttachmentsWindowModel m)
            {
                DialogResult = true;
                Close();
            }
        }
    }
}
