/*
 * Builds the window for uploading patients into an integration system, with a layout chosen by
 * integration code. Create resolves the code to an IntegrationSystemInfo and picks a subclass.
 * Build makes a fixed-size, non-resizable window centred on its owner, with a title naming the
 * system. It lets the subclass fill a StackPanel with a 20 px margin through FillContent, then
 * sets that panel as the window content. The caller decides how to show the returned window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public abstract class ImportPatientsDialogBuilder
    {
        private readonly IntegrationSystemInfo integrationSystem;

        protected ImportPatientsDialogBuilder(IntegrationSystemInfo integrationSystem)
        {
            this.integrationSystem = integrationSystem;
        }
        
        protected IntegrationSystemInfo IntegrationSystem => integrationSystem;

        public static ImportPatientsDialogBuilder Create(string integracion)
        {
            var integrationSystem = IntegrationSystemInfo.Resolve(integracion);
            // The comparison is ordinal and case-sensitive. Any other resolved code, including
            // null, falls back to the Medevio layout.
            if ("meddi".Equals(integrationSystem.IntegrationSystemCode))
                return new MeddiImportPatientsDialogBuilder(integrationSystem);
            return new MedevioImportPatientsDialogBuilder(integrationSystem);
        }

        public Window Build(WorkplaceDetailControlModel model, Window owner)
        {
            Window window = new Window
            {
                Title = $"Nahrání pacientů do eKartotéky systému {IntegrationSystem.SystemName}",
                Width = 430,
                Height = 360,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = owner,
                Background = Brushes.LightGray,
                ResizeMode = ResizeMode.NoResize
            };

            StackPanel stackPanel = new StackPanel
            {
                Margin = new Thickness(20)
            };

            // The shown subclasses keep the window reference only so their button handlers can
            // close it after acting on the model.
            FillContent(window, stackPanel, model);

            window.Content = stackPanel;

            return window;
        }

        protected abstract void FillContent(Window window, StackPanel stackPanel, WorkplaceDetailControlModel model);

        /// <summary>
        /// Shared styling keeps the option buttons uniform: 5 px above and below, 10 px padding and
        /// a white background.
        /// </summary>
        protected static Button CreateOptionButton(string content)
        {
            return new Button
            {
                Content = content,
                Margin = new Thickness(0, 5, 0, 5),
                Padding = new Thickness(10),
                Background = Brushes.White
            };
        }

        /// <summary>
        /// The 20 px bottom margin separates stacked sections. Wrapping is left to the caller.
        /// </summary>
        protected static TextBlock CreateTextBlock(string text, double fontSize)
        {
            return new TextBlock
            {
                Text = text,
                FontSize = fontSize,
                Margin = new Thickness(0, 0, 0, 20)
            };
        }
    }
}
