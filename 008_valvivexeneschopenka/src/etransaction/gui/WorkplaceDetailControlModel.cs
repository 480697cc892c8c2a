/*
 * View model for the mapped-workplace panel. It combines the enrolment status pushed through
 * UpdateServerStatus with a patient-import progress status that it polls itself. Init creates a
 * background DispatcherTimer on the given dispatcher that runs only while the import section is
 * expanded. Each tick asks the parent for the status of the last import request and wraps the
 * result, or the exception, in ImportStatus. The synchronize buttons start an import through the
 * parent under a newly generated request id, which later polls use. The class is also its own
 * ICommand, handling the "AUTOUPDATE" parameter.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.eneschopenka.UI;
using valvivex.etransaction.Integration;
using valvivex.etransaction.Tools;
using valvivex.lib;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Tools = valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class WorkplaceDetailControlModel : IModel, INotifyPropertyChanged, ICommand, IDisposable, IIntegrationSystemAware
    {
        /// <summary>
        /// Poll period, turned into a TimeSpan in Init.
        /// </summary>
        private const int PROGRES_REFRESH_PERIOD_SECONDS = 1;

        private readonly IWorkplaceDetailControlModelParent parent;
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Id of the most recent import request. It is null until a synchronize button runs, and
        /// Refresh passes it to the parent as it is.
        /// </summary>
        private string importRequestId;
        /// <summary>
        /// Null until the first Refresh. While it is null, each import-related getter returns a
        /// fixed default text, false or Collapsed.
        /// </summary>
        private ImportStatus importStatus;
        /// <summary>
        /// May be set before Init; Init then applies it to the new timer.
        /// </summary>
        private bool isExpanded;
        private EnrollUserAndWorkspaceOutputWrapper serverStatus;

        public WorkplaceDetailControlModel(IWorkplaceDetailControlModelParent parent)
        {
            this.parent = parent;
        }

        public event EventHandler CanExecuteChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public string AutoUpdateButtonContent
        {
            get
            {
                string re = "Aktivovat automatický režim";
                if (importStatus != null)
                {
                    re = importStatus.AutoUpdateButtonContent;
                }

                return re;
            }
        }
        public string AutoUpdateStatus
        {
            get
            {
                string re = "Neznámý stav automatického režimu";
                if (importStatus != null)
                {
                    re = importStatus.AutoUpdateStatus;
                }
                return re;
            }
        }
        public string AutoUpdateTooltip
        {
            get
            {
                string re = "Aktivovat automatický režim";
                if (importStatus != null)
                {
                    re = importStatus.AutoUpdateTooltip;
                }

                return re;
            }
        }
        public Visibility AutoUpdateVisibility
        {
            get
            {
                Visibility re = Visibility.Collapsed;

                if (importStatus != null)
                {
                    re = this.importStatus.AutoUpdateVisibility;
                }
                return re;
            }
        }

        public string ExternalSystemId
        {
            get
            {
                string value;
                // ExternalSystemId, Name, Type and WorkplaceDetail all return the "neznámé" text
                // when there is no status or no workplace detail.
                if (serverStatus != null && serverStatus.WorkplaceDetail != null)
                {
                    value = serverStatus.WorkplaceDetail.Id;
                }
                else
                {
                    value = "neznámé";
                }

                return value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Style", 
            "IDE0022:Use expression body for methods", 
            Justification = "Some debug statements")]
        public bool ImportIsExpanded
        {
            get
            {
                System.Diagnostics.Trace.WriteLine($"IsExpanded.get:{isExpanded}");
                return isExpanded;
            }

            set
            {
                this.isExpanded = value;
                System.Diagnostics.Trace.WriteLine($"IsExpanded.set:{isExpanded}");
                // Init must have run first, because this writes to the timer Init creates.
                // Expanding starts polling and collapsing stops it.
                this.dispatcherTimer.IsEnabled = this.isExpanded;
            }
        }
        public string ImportPatientsTooltip
        {
            get
            {
                string re = "";
                if (importStatus != null)
                {
                    re = importStatus.ImportPatientsTooltip;
                }

                return re;
            }
        }
        public string IntegrationSystemCode => parent.IntegrationSystemCode;
        public bool IsImportPatientsEnabled
        {
            get
            {
                bool re = false;
                if (importStatus != null)
                {
                    re = importStatus.IsImportPatientsEnabled;
                }

                return re;
            }
        }

        public string Name
        {
            get
            {
                string value;
                if (serverStatus != null && serverStatus.WorkplaceDetail != null)
                {
                    value = serverStatus.WorkplaceDetail.Name;
                }
                else
                {
                    value = "neznámé";
                }

                return value;
            }
        }
        public Visibility PatientImportVisibility
        {
            get
            {
                // Starts from the panel's Visibility and additionally requires user status
                // "tokenknown". For example, a mapped workplace with any other user status keeps
                // the panel but hides the import part.
                Visibility re = Visibility;
                if (re == Visibility.Visible && !"tokenknown".Equals(serverStatus?.UserStatus))
                {
                    re = Visibility.Collapsed;
                }

                return re;
            }
        }

        public string PatientsImportStatus
        {
            get
            {
                var re = "";
                if (importStatus != null)
                {
                    re = importStatus.PatientsImportStatus;
                }

                return re;
            }
        }

        public string SystemName => parent.SystemName;

        public string Type
        {
            get
            {
                string value;

                if (serverStatus != null && serverStatus.WorkplaceDetail != null)
                {
                    value = serverStatus.WorkplaceDetail.Type;
                }
                else
                {
                    value = "neznámé";
                }

                return value;
            }
        }
        public Visibility Visibility
        {
            get
            {
                // Only a mapping status of "mapped" shows the panel, and a licence violation
                // overrides that.
                bool visible = serverStatus != null && "mapped".Equals(serverStatus.WorkplaceMappingStatus);

                LicenceControlHelper licenceStatus = new LicenceControlHelper(serverStatus?.LicenceStatus);
                if (licenceStatus.IsLicenceViolation)
                {
                    visible = false;
                }

                return visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string WorkplaceDetail
        {
            get
            {
                string value;
                if (serverStatus != null && serverStatus.WorkplaceDetail != null)
                {
                    value = string.Format("Jméno: {0}   Typ: {1}   Id: {2}", serverStatus.WorkplaceDetail.Name, serverStatus.WorkplaceDetail.Type, serverStatus.WorkplaceDetail.Id);
                }
                else
                {
                    value = "neznámé";
                }

                return value;
            }
        }

        public bool CanExecute(object parameter)
        {
            // The command is always executable.
            return true;
        }

        public void DisconnectButtonClick()
        {
            parent.DisconnectCurrentWorkplace();
        }

        public void Dispose()
        {
            // Stops the timer so no further ticks call the parent.
            this.dispatcherTimer.IsEnabled = false;
        }

        public void Execute(object parameter)
        {
            System.Diagnostics.Trace.WriteLine(parameter);
            // Only the string "AUTOUPDATE" triggers an action; any other parameter is just traced.
            if (parameter is string s)
            {
                if (s == "AUTOUPDATE")
                {
                    // Sends the state that the last polled ImportStatus asks for, then refreshes
                    // at once instead of waiting for the next tick.
                    this.parent.SetAutoUpdate(importStatus.RequestedAutoUpdateState);
                    this.Refresh();
                }
            }
        }

        public void Init(Dispatcher dispatcher)
        {
            // The tick handler is attached when the timer is created. Enabling it from isExpanded
            // makes a section that is already expanded start polling immediately.
            dispatcherTimer = new DispatcherTimer(TimeSpan.FromSeconds(PROGRES_REFRESH_PERIOD_SECONDS), DispatcherPriority.Background, DispatcherTimer_Tick, dispatcher);
            dispatcherTimer.IsEnabled = isExpanded;
        }

        public void SynchronizeAndInviteButtonClick(bool? onlySelectedPatients)
        {
            // The two synchronize buttons differ only in whether e-mail invitations are sent.
            SynchronizePatientList(true, onlySelectedPatients);
        }

        public void SynchronizeButtonClick(bool? onlySelectedPatients)
        {
            SynchronizePatientList(false, onlySelectedPatients);
        }

        internal void UpdateServerStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
        {
            this.serverStatus = serverStatus;
            this.UpdateGui();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            try
            {
                // Any exception from the parent is caught and turned into an ImportStatus built
                // from it. This keeps importStatus non-null and stops a failure from leaving the
                // timer tick.
                GetPatientsImportStatusOutputWrapper importStatusInput = parent.GetPatientsImportStatus(this.importRequestId);
                importStatus = new ImportStatus(importStatusInput);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                importStatus = new ImportStatus(ex);
            }
      
            // The GUI is notified on both success and failure.
            UpdateGui();
        }

        private void SynchronizePatientList(bool sendEmailInvitation, bool? onlySelectedPatients)
        {
            // A new id per request: a GUID in "N" format, 32 lowercase hex digits with no dashes.
            var importRequestId = Guid.NewGuid().ToString("N").ToLowerInvariant();
            // A null selection flag is treated as false.
            parent.SynchronizePatientList(sendEmailInvitation, onlySelectedPatients.HasValue ? onlySelectedPatients.Value : false, importRequestId);
            // The id is stored only after the parent call returns. If that call throws, polling
            // continues with the previous id.
            this.importRequestId = importRequestId;
        }

        private void UpdateGui()
        {
            // Any new property derived from serverStatus or importStatus must be added here, or
            // its binding will not refresh.
            foreach (string propertyName in new string[] {
                        nameof(Visibility),
                        nameof(WorkplaceDetail),
                        nameof(Name),
                        nameof(Type),
                        nameof(ExternalSystemId),
                        nameof(IsImportPatientsEnabled),
                        nameof(ImportPatientsTooltip),
                        nameof(PatientsImportStatus),
                        nameof(PatientImportVisibility),
                        nameof(AutoUpdateButtonContent),
                        nameof(AutoUpdateTooltip),
                        nameof(AutoUpdateStatus),
                        nameof(AutoUpdateVisibility),
                })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Operations the host implements. importRequestId links a synchronize call to the status
        /// queries made for it.
        /// </summary>
        public interface IWorkplaceDetailControlModelParent : IIntegrationSystemAware
        {

            void DisconnectCurrentWorkplace();

            GetPatientsImportStatusOutputWrapper GetPatientsImportStatus(string importRequestId);
            void Refresh(bool clearCache = false);

            void SetAutoUpdate(bool value);

            void SynchronizePatientList(bool sendEmailInvitation, bool onlySelectedPatients, string importRequestId);
        }
    }
}
