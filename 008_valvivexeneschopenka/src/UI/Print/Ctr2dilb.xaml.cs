/*
 * A print control that binds its markup to itself, so text set through TextTiskDil2b appears in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.Print
{
    /// <summary>
    /// Interaction logic for ctr2dilb.xaml
    /// </summary>
    public partial class Ctr2dilb : UserControl
    {
        public Ctr2dilb()
        {
            InitializeComponent();
            DataContext = this;
        }

        public static readonly DependencyProperty TextTiskDil2bProperty = DependencyProperty.Register("TextTiskDil2b", typeof(string), typeof(Ctr2dilb));
        /// <summary>
        /// Outside code can only write the text, since the getter is private; bindings read it
        /// through the registered property.
        /// </summary>
        public string TextTiskDil2b { private get => (string)GetValue(TextTiskDil2bProperty); set => SetValue(TextTiskDil2bProperty, value); }
    }
}
