/*
 * Code-behind for a control that has no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for AssignWorkspaceNeededControl.xaml
    /// </summary>
    public partial class AssignWorkspaceNeededControl
    {
        public AssignWorkspaceNeededControl()
        {
            InitializeComponent();
        }
    }
}
