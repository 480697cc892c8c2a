/*
 * Code-behind that forwards the patient detail control's button clicks to the
 * PatientDetailControlModel held in DataContext. Each handler does nothing when DataContext is any
 * other object. Handlers whose model action can show a dialog pass the hosting window's Win32
 * handle, converted with ToInt32. The model uses that handle to parent its message boxes.
 */
using System.Windows;
using System.Windows.Controls;

using Tools = valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for PatientDetailControl.xaml
    /// </summary>
    public partial class PatientDetailControl : UserControl
    {
        #region Constructors

        public PatientDetailControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is PatientDetailControlModel m)
            {
                m.DisconnectButtonClick();
            }
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is PatientDetailControlModel m)
            {
                Window w = Window.GetWindow(this);
                // The hosting window is closed only when the model reports the patient as deleted.
                // A false result leaves the window open.
                if (m.DeletePatientClick(new System.Windows.Interop.WindowInteropHelper(w).Handle.ToInt32()))
                {
                    w.Close();
                }
            }
        }

        private void InvitePatientButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is PatientDetailControlModel m)
            {
                // Like the delete handler, this passes the handle of the window that contains this
                // control, so anything the parent shows is owned by it.
                System.Windows.Interop.WindowInteropHelper winteropHelper = new System.Windows.Interop.WindowInteropHelper(
                    Window.GetWindow(this)
                );

                m.InvitePatientClick(winteropHelper.Handle.ToInt32());
            }
        }
        private void OpenPatientLink_Button_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is PatientDetailControlModel m)
            {
                m.OpenPatientLink();
            }

        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is PatientDetailControlModel m)
            {
                m.Save();
            }

        }

        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is PatientDetailControlModel m)
            {
                // Same handle lookup as the invite handler; only the model method differs.
                System.Windows.Interop.WindowInteropHelper winteropHelper = new System.Windows.Interop.WindowInteropHelper(
                    Window.GetWindow(this)
                );

                m.UpdatePatientClick(winteropHelper.Handle.ToInt32());
            }
        }

        #endregion Methods
    }
}
