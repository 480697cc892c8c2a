/*
 * Code-behind for a WPF user control whose constructor only loads the control's XAML-defined
 * content through InitializeComponent and adds no logic of its own.
 */
namespace valvivex.eNeschopenka.UI.Forms.DetailPodaniView
{
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// NH
    /// </summary>
    public partial class NH : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// NH
        /// </summary>
        public NH()
        {
            this.InitializeComponent();
        }
    }
}
