/*
 * Fills the Medevio dialog with a warning about handing personal data to the named system, and one
 * button that starts the upload.
 */
using System.Windows;
using System.Windows.Controls;
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class MedevioImportPatientsDialogBuilder : ImportPatientsDialogBuilder
    {
        public MedevioImportPatientsDialogBuilder(IntegrationSystemInfo integrationSystem) : base(integrationSystem)
        {

        }

        protected override void FillContent(Window window, StackPanel stackPanel, WorkplaceDetailControlModel model)
        {
            TextBlock header = CreateTextBlock($"Chystáte se předat osobní údaje " +
                $"z vaší kartotéky\ndo externího systému {IntegrationSystem.SystemName}.", 16);
            TextBlock header2 = CreateTextBlock("Před exportem ověřte, že jste " +
                "oprávněni předat osobní údaje do cílového systému a že jsou splněny veškeré " +
                "požadavky GDPR, včetně odpovídajícího smluvního a informačního zajištění.", 14);
            // Only this text wraps. The first header breaks its line with an explicit newline
            // instead.
            header2.TextWrapping = TextWrapping.Wrap;

            Button option1 = CreateOptionButton("Zahájit nahrávání");
            option1.Click += (s, args) =>
            {
                // This layout has no checkbox, so the selected-patients flag is always false and
                // invitations are always requested.
                model.SynchronizeAndInviteButtonClick(false);
                window.Close();
            };

            stackPanel.Children.Add(header);
            stackPanel.Children.Add(header2);
            stackPanel.Children.Add(option1);
        }
    }
}
