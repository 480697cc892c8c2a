/*
 * Turns the server's import-status reply, or a failure to get it, into the captions, tooltips,
 * visibility and enabled flag that a WPF view can bind to. The exception constructor sets only the
 * import text and the disabled flag, and leaves the auto-update members at their field defaults.
 * The wrapper constructor works in a fixed order: sync range text, auto-update button state,
 * status message, then whether importing may start. Every member is readonly, so a changed status
 * needs a new instance.
 */
using System;
using System.Globalization;
using System.Windows;
using Wrapper = valvivex.eneschopenka.etransaction.Wrapper;

namespace valvivex.eneschopenka.etransaction
{
    public class ImportStatus
    {
        public readonly bool IsImportPatientsEnabled;
        public readonly string PatientsImportStatus = "Není znám stav serveru";
        public readonly string ImportPatientsTooltip = "Není znám stav serveru";

        public readonly string AutoUpdateButtonContent = "Zapnout automatický režim";
        public readonly Visibility AutoUpdateVisibility = Visibility.Collapsed;
        public readonly string AutoUpdateTooltip = "Stav automatického režimu je neznámý.";
        public readonly string AutoUpdateStatus = "Stav automatického režimu je neznámý.";

        /// <summary>
        /// Paired with AutoUpdateButtonContent in each switch case below; it stays true unless the
        /// status is "byMe".
        /// </summary>
        public readonly bool RequestedAutoUpdateState = true;

        public ImportStatus(Exception ex)
        {
            // Any communication error disables import. The tooltip gets the full exception text
            // with its stack trace, while the status line gets only the message.
            IsImportPatientsEnabled = false;
            ImportPatientsTooltip = $"Došlo k chybě při komunikaci se serverem\r\n{ex.ToString()}";
            PatientsImportStatus = $"Došlo k chybě při komunikaci se serverem: {ex.Message}";
        }

        public ImportStatus(Wrapper.GetPatientsImportStatusOutputWrapper patientsImportStatus)
        {
            IsImportPatientsEnabled = false;

            if (patientsImportStatus != null && patientsImportStatus.PatientsImportStatus != null)
            {
                var importStatus = patientsImportStatus.PatientsImportStatus;

                // A blank or missing range leaves the auto-update line Collapsed, with its
                // unknown-state text.
                if (!string.IsNullOrWhiteSpace(importStatus.LastImportRange))
                {
                    AutoUpdateVisibility = Visibility.Visible;
                    AutoUpdateStatus = $"Množina pacientů pro synchronizaci: {importStatus.LastImportRange}";
                    AutoUpdateTooltip = AutoUpdateStatus;
                }

                // Unrecognized or missing values, including null, fall to the default case, which
                // is the same as "disabled".
                switch (importStatus.AutoUpdateStatus)
                {
                    case "byMe":
                        AutoUpdateButtonContent = "Vypnout automatický režim";
                        RequestedAutoUpdateState = false;
                        break;
                    case "byOther":
                        AutoUpdateButtonContent = "Převzít automatický režim";
                        RequestedAutoUpdateState = true;
                        break;
                    case "disabled":
                    default:
                        AutoUpdateButtonContent = "Zapnout automatický režim";
                        RequestedAutoUpdateState = true;
                        break;
                }

                // Message priority: a server-side exception wins over a queue count, and a queue
                // count wins over the last-import date.
                if (!string.IsNullOrWhiteSpace(importStatus.LastException))
                {
                    PatientsImportStatus = $"Synchronizační služba čelí neočekávané chybě: {importStatus.LastException}";
                }
                else if (IsImportPatientsEnabled = (importStatus.CountNotImportedJobs.HasValue && importStatus.CountNotImportedJobs.Value > 0))
                {
                    // The else-if condition sets IsImportPatientsEnabled as a side effect. For
                    // example, a count of 3 sets it to true and reaches this line, but the block
                    // below still replaces that value.
                    PatientsImportStatus = $"Probíhá zpracování úloh čekajících ve frontě. Počet: {importStatus.CountNotImportedJobs.Value} Stav: {importStatus.ProgressMessage}";
                }
                else
                {
                    DateTime updated;
                    // DateLastImportedJobs arrives as round-trip "O" text, so RoundtripKind keeps
                    // its DateTimeKind. Null or unparseable text selects the not-yet-uploaded
                    // message.
                    if (DateTime.TryParse(importStatus.DateLastImportedJobs, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out updated))
                    {
                        PatientsImportStatus = $"Vše je synchronizováno (poslední nahrání {updated.ToString("d. M. yyyy H:mm", CultureInfo.InvariantCulture)}).";
                    }
                    else
                    {
                        PatientsImportStatus = "Pacienti zatím nebyli nahráni do eKartotéky.";
                    }
                    // Only this branch copies the message into the tooltip. The other two branches
                    // leave the tooltip at its default text.
                    ImportPatientsTooltip = PatientsImportStatus;
                }
                // The final enabled rule replaces the value set above. Import is enabled only when
                // no import is running, the count is present and equals 0, and Error is exactly
                // "false" after lowercasing. For example, a count of 3 with InProgress false gives
                // false, and a missing count also gives false.
                IsImportPatientsEnabled = !patientsImportStatus.PatientsImportStatus.InProgress;
                if (IsImportPatientsEnabled)
                {
                    IsImportPatientsEnabled = patientsImportStatus.PatientsImportStatus.CountNotImportedJobs.HasValue && patientsImportStatus.PatientsImportStatus.CountNotImportedJobs.Value == 0;
                    if (IsImportPatientsEnabled)
                    {
                        IsImportPatientsEnabled = "false".Equals(patientsImportStatus.PatientsImportStatus.Error);
                    }
                }
                else
                {
                    // Replaces whichever message was chosen above.
                    PatientsImportStatus = "Právě probíhá import dat.";
                }

                // Appended on a new line after the status text, and only when no import is
                // running.
                if (patientsImportStatus != null && patientsImportStatus.PatientsImportStatus != null && !patientsImportStatus.PatientsImportStatus.InProgress && !string.IsNullOrWhiteSpace(patientsImportStatus.PatientsImportStatus.NewRequestLastException))
                {
                    PatientsImportStatus += $"\nImport selhal s chybou \"{patientsImportStatus.PatientsImportStatus.NewRequestLastException}\".";
                }
            }
        }
    }
}
