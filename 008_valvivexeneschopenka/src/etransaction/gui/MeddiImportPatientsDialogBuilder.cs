/*
 * Fills the Meddi import dialog with a header, a checkbox that limits the upload to selected
 * patients, three option buttons and a footnote naming the system.
 */
using System.Windows;
using System.Windows.Controls;
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class MeddiImportPatientsDialogBuilder : ImportPatientsDialogBuilder
    {
        public MeddiImportPatientsDialogBuilder(IntegrationSystemInfo integrationSystem) : base(integrationSystem)
        {

        }

        protected override void FillContent(Window window, StackPanel stackPanel, WorkplaceDetailControlModel model)
        {
            TextBlock header = CreateTextBlock("Vyberte možnost:", 16);

            CheckBox checkBox = new CheckBox
            {
                Content = "Nahrát pouze vybrané pacienty **",
                FontSize = 16,
                Margin = new Thickness(0, 0, 0, 20)
            };

            Button option1 = CreateOptionButton("Nahrát + odeslat pozvánku *");
            // The checkbox state is read when the button is clicked, not when the dialog is built.
            // It is passed as a nullable bool, and the window closes after the model call returns.
            option1.Click += (s, args) =>
            {
                model.SynchronizeAndInviteButtonClick(checkBox.IsChecked);
                window.Close();
            };

            Button option2 = CreateOptionButton("Nahrát, ale neodesílat pozvánku");
            option2.Click += (s, args) =>
            {
                model.SynchronizeButtonClick(checkBox.IsChecked);
                window.Close();
            };

            Button option3 = CreateOptionButton("Zpět, nic nenahrávat");
            // The third option closes the window without calling the model.
            option3.Click += (s, args) => window.Close();

            // The asterisks in this note match the markers on the first button and on the
            // checkbox.
            TextBlock note = CreateTextBlock(
                $"*  Pozvánka se odešle pacientům s vyplněnou emailovou adresou\n**" +
                $" Nahraje se pouze seznam pacientů uložených ve skupině {IntegrationSystem.SystemName}",
                12);

            // Children are added in display order, top to bottom.
            stackPanel.Children.Add(header);
            stackPanel.Children.Add(checkBox);
            stackPanel.Children.Add(option1);
            stackPanel.Children.Add(option2);
            stackPanel.Children.Add(option3);
            stackPanel.Children.Add(note);
        }
    }
}
