/*
 * View model for the patient detail panel, fed by UpdateServerStatus with the latest patient
 * enrolment result. UpdateServerStatus stores the result, passes its patient to the nested
 * PatientControlModel, and raises PropertyChanged for each derived property the view binds. Every
 * displayed value is computed from serverStatus when its property is read; nothing is cached.
 * Disconnect, delete, invite and update are delegated to the parent interface. The only thing this
 * class adds is the success message after a deletion.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.eneschopenka.UI;
using valvivex.etransaction.Integration;
using valvivex.etransaction.Tools;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Tools = valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class PatientDetailControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
    {
        private readonly IPatientDetailControlModelParent parent;
        private readonly PatientControlModel patientControlModel;

        private EnrollPatientOutputWrapper serverStatus;

        public PatientDetailControlModel(IPatientDetailControlModelParent parent)
        {
            this.parent = parent;
            // The nested patient model is built once, with the same parent, and is refreshed on
            // each status update rather than replaced.
            this.patientControlModel = new PatientControlModel(parent);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Visibility DevelVisibility
        {
            get
            {
                Visibility result;
                // Visible only when the "developer" app setting is exactly "1". A missing key
                // gives null, which collapses the element.
                if ("1".Equals(ConfigurationManager.AppSettings["developer"]))
                {
                    result = Visibility.Visible;
                }
                else
                {
                    result = Visibility.Collapsed;
                }

                return result;
            }
        }

        public string IntegrationSystemCode => parent.IntegrationSystemCode;
        /// <summary>
        /// Only the boolean result is used here; the tooltip text is discarded.
        /// </summary>
        public bool InvitePatientButtonEnabled => ResolveInviteButtonHealth(out string tooltip);

        public string InvitePatientTooltip
        {
            get
            {
                string result = null;
                // A tooltip is returned only while the button is disabled. Null when enabled means
                // no tooltip is shown.
                if (!ResolveInviteButtonHealth(out string tooltip))
                {
                    result = tooltip;
                }

                return result;
            }
        }

        public PatientControlModel PatientModel => patientControlModel;

        public string PatientStatusDetail
        {
            get
            {
                string result;
                // If there is no status or no patient, the switch sees null and falls to the
                // default branch. That branch then shows the raw status as empty quotes.
                // "accepted" and "active" share one message.
                switch (serverStatus?.Patient?.CloudPatientStatus)
                {
                    case "accepted":
                    case "active":
                        result = $"Pacient je založen do eKartotéky a je aktivní v systému {SystemName}.";
                        break;

                    case "virtual":
                        result = $"Pacient je založen do eKartotéky, ale nebyl pozván do systému {SystemName}.";
                        break;

                    case "pending":
                        result = $"Pacient je založen do eKartotéky a byl pozván do systému {SystemName}.";
                        break;

                    case "waiting":
                        result = "Pacient čeká na schválení lékařem/klinikou.";
                        break;

                    case "rejected":
                        result = "Pacient byl odmítnut lékařem/klinikou.";
                        break;

                    case "removed":
                        result = "Pacient byl odstraněn z kliniky.";
                        break;

                    default:
                        result = $"Stav pacienta v systému {SystemName} je \"{serverStatus?.Patient?.CloudPatientStatus}\".";
                        break;
                }

                return result;
            }

            set
            {
            }
        }

        public string SystemName => parent.SystemName;

        public Visibility Visibility
        {
            get
            {
                LicenceControlHelper licenceStatus = new LicenceControlHelper(serverStatus?.LicenceStatus);
                Visibility result;
                // A licence violation hides the panel even when the status is "joined".
                if (licenceStatus.IsLicenceViolation)
                {
                    result = Visibility.Collapsed;
                }
                else if ("joined".Equals(serverStatus?.Status))
                {
                    result = Visibility.Visible;
                }
                else
                {
                    result = Visibility.Collapsed;
                }

                return result;
            }
        }

        public void DisconnectButtonClick()
        {
            parent.DisconnectCurrentPatient();
        }

        public void Init(Dispatcher dispatcher)
        {
        }

        public void Save()
        {
            // Writes the raw status JSON to patient.json in the user's temp folder, replacing any
            // earlier file.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "patient.json"), serverStatus.Json.ToString());
        }

        internal bool DeletePatientClick(int hwnd)
        {
            // The parent performs the deletion and decides the result. The message box appears
            // only on success, owned by the window whose handle was passed in.
            bool deleted = parent.DeletePatient(hwnd);

            if (deleted)
            {
                System.Windows.Forms.MessageBox.Show(UIHelper.WindowFromHandle(new System.IntPtr(hwnd)), "Úspěšně vyřazeno z eKartotéky", "Vyřazení pacienta", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return deleted;
        }

        internal void InvitePatientClick(int hwnd)
        {
            parent.InvitePatient(hwnd);
        }

        internal void OpenPatientLink()
        {
            IEnumerable<Link> links = serverStatus.Patient.Links;
            if (links != null)
            {
                // Only the first link whose Rel is "self" and whose Method is "GET" is opened.
                // When there is no link list or no such link, nothing happens.
                Link link = links.FirstOrDefault(l => "self".Equals(l.Rel) && "GET".Equals(l.Method));
                if (link != null)
                {
                    Helper.OpenUrl(link.Href);
                }
            }
        }

        internal void UpdatePatientClick(int hwnd)
        {
            parent.UpdatePatient(hwnd);
        }

        internal void UpdateServerStatus(EnrollPatientOutputWrapper serverStatus)
        {
            this.serverStatus = serverStatus;
            // The patient model is updated before the notifications go out, so bindings through
            // PatientModel read current data.
            patientControlModel.Update(serverStatus?.Patient);
            foreach (string propertyName in new string[] {
                nameof(Visibility),
                nameof(PatientModel),
                nameof(InvitePatientButtonEnabled),
                nameof(PatientStatusDetail),
                nameof(InvitePatientTooltip),
                })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool ResolveInviteButtonHealth(out string tooltip)
        {
            tooltip = "Tlačítko je deaktivováno, protože není vyplněn e-mail u pacienta.";
            // Enabled only when the patient's contact e-mail is not blank; the preset tooltip
            // explains the disabled case.
            bool result = !string.IsNullOrWhiteSpace(serverStatus?.Patient?.User?.ContactEmail);
            bool? cloudPatientExists = serverStatus?.CloudPatientExists;
            // For the "medevio" integration, a patient that already exists in the cloud also
            // disables the button. A null CloudPatientExists counts as not existing. For example,
            // an e-mail of "a@b", code "medevio" and CloudPatientExists true gives false with the
            // second tooltip.
            if (result && parent.IntegrationSystemCode == "medevio" && cloudPatientExists.HasValue && cloudPatientExists.Value)
            {
                tooltip = "Pacient je již aktivní v Medevio";
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Operations the host implements. Each hwnd argument is the handle of the window that
        /// should own any dialog.
        /// </summary>
        public interface IPatientDetailControlModelParent : IIntegrationSystemAware
        {
            bool DeletePatient(int hwnd);

            void DisconnectCurrentPatient();

            void InvitePatient(int hwnd);

            void UpdatePatient(int hwnd);
        }
    }
}
