namespace valvivex.eneschopenka.etransaction.gui
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ErrorControl.xaml
    /// </summary>
    public partial class ErrorControl : UserControl
    {
        /// <summary>
        /// Loads the XAML layout; behaviour lives in ErrorControlModel.
        /// </summary>
        public ErrorControl()
        {
            this.InitializeComponent();
        }
    }
}
