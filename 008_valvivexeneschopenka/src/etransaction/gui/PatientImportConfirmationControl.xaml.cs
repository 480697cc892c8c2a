/*
 * Code-behind for the patient-import confirmation control. Its start button calls
 * AllowPatientImport on the PatientImportConfirmationControlModel in DataContext, and does nothing
 * if DataContext is of another type.
 */
using System.Windows;
using System.Windows.Controls;

using valvivex.eneschopenka.etransaction.Wrapper;

using Tools = valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for PatientImportConfirmationControl.xaml
    /// </summary>
    public partial class PatientImportConfirmationControl : UserControl
    {
        #region Constructors

        public PatientImportConfirmationControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        private void StartImportButton_Click(object sender, RoutedEventArgs e)
        {
            if(DataContext is PatientImportConfirmationControlModel m)
            {
                m.AllowPatientImport();
            }
        }

        #endregion Methods
    }
}
