/*
 * Dialog for activating a module or its demo for one product and integration system. The
 * constructor stores the product and resolves the system before loading the XAML, because the
 * Initialized handler swaps text placeholders using both. It then sets the demo-info link, loads
 * an embedded background image and arranges for a new DataContext to be initialised later. The
 * default button closes the dialog with a true result and any other wired button with false. The
 * caller reads that result from ShowDialog. Hyperlinks open through Process.Start, and Refresh
 * works only when the DataContext is an EnrollUserAndWorkspaceWindowModel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

using valvivex.etransaction.Integration;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Interaction logic for activatemodulwindow.xaml
    /// </summary>
    public partial class ActivateModulWindow : Window
    {
        private readonly IntegrationSystemInfo integrationSystem;
        private readonly string product;

        /// <summary>
        /// The fields must be set before InitializeComponent. Loading the XAML raises Initialized,
        /// whose handler reads product and integrationSystem.
        /// </summary>
        public ActivateModulWindow(string product, string integracion)
        {
            this.product = product;
            this.integrationSystem = IntegrationSystemInfo.Resolve(integracion);
            InitializeComponent();
            // Needs the named link created by InitializeComponent. The Uri constructor throws if
            // DemoInfoUrl is null or not a valid absolute URI.
            demoInfoLink.NavigateUri = new System.Uri(integrationSystem.DemoInfoUrl);
            // Init runs later at DataBind priority, after the change has settled. The DataContext
            // must implement IModel, or the cast throws.
            DataContextChanged += (s, e) => Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(() => ((IModel)DataContext).Init(Dispatcher)));

            var assembly = Assembly.GetExecutingAssembly();

            using (Stream contentStream = assembly.GetManifestResourceStream("valvivex.eneschopenka.etransaction.gui.background.png"))
            {
                var imageBrush = new ImageBrush();
                var image = new BitmapImage();

                image.BeginInit();
                image.StreamSource = contentStream;
                // OnLoad reads the whole stream during EndInit, so the image survives the stream
                // being disposed when the using block ends. Freeze makes the bitmap immutable.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();

                imageBrush.ImageSource = image;

                Background = imageBrush;
            }
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Setting DialogResult also closes a window shown with ShowDialog. The default button
        /// gives true; any other Button sender gives false.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = (sender is Button button) && button.IsDefault;
        }


        /// <summary>
        /// Passes the link text to Process.Start, which opens it with the associated handler.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.ToString());
        }

        /// <summary>
        /// The argument false is passed straight to the model's Refresh. Nothing happens for any
        /// other DataContext type.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is EnrollUserAndWorkspaceWindowModel model)
            {
                model.Refresh(false);
            }
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            PlaceholderHelper.ReplacePlaceholders(this, product, integrationSystem.SystemName);
        }
    }
}
