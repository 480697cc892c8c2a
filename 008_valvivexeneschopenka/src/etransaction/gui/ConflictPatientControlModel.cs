/*
 * Turns one enroll-patient server response into what the conflict-patient panel binds to: the
 * conflict patients offered for assignment, the original patient, and whether the panel is shown.
 * UpdateServerStatus is the entry point for new data; it rebuilds both values and then raises
 * change notifications so bindings re-read them. Each conflict entry is built with this object as
 * its parent, and the button methods here pass the user's choice and the window handle on to this
 * object's own parent, which performs the assign, create or undelete.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using valvivex.eneschopenka.etransaction.Wrapper;
    using valvivex.etransaction.Integration;
    using valvivex.lib;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    public class ConflictPatientControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware, ConflictPatientForAssignModel.IConflictPatientForAssignModelParent
    {
        /// <summary>
        /// Supplies the system name and code and carries out the patient operations; set once in
        /// the constructor and read without a null check, so it must not be null.
        /// </summary>
        private readonly IConflictPatientControlModelParent parent;
        private IPatientItem originalPatient;

        private EnrollPatientOutputWrapper serverStatus;

        /// <summary>
        /// Starts as an empty array rather than null, so a binding made before the first update
        /// sees an empty list.
        /// </summary>
        private IPatient[] availableConflictPatients = new IPatient[] { };

        public ConflictPatientControlModel(IConflictPatientControlModelParent parent)
        {
            this.parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IPatient[] AvailableConflictPatients
        {
            get
            {
                return this.availableConflictPatients;
            }
        }

        public string IntegrationSystemCode
        {
            get
            {
                return this.parent.IntegrationSystemCode;
            }
        }

        public IPatientItem OriginalPatient
        {
            get
            {
                return this.originalPatient;
            }
        }

        public string SystemName
        {
            get
            {
                return this.parent.SystemName;
            }
        }

        /// <summary>
        /// Visible only when the response lists at least one conflict patient and the licence check
        /// finds no violation; a null licence status counts as no violation, so three conflicts
        /// with no licence data give Visible.
        /// </summary>
        public Visibility Visibility 
        {
            get
            {
                var result = this.serverStatus != null && serverStatus.ConflictPatientsForAssign != null && serverStatus.ConflictPatientsForAssign.Length > 0;

                var licence = new LicenceControlHelper(this.serverStatus?.LicenceStatus);
                if (licence.IsLicenceViolation)
                {
                    result = false;
                }

                if (!result)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public void AssignButtonClick(int hwnd, string id)
        {
            this.parent.AssignPatient(hwnd, id);
        }

        public void CreateButtonClick(int hwnd)
        {
            this.parent.CreatePatient(hwnd);
        }

        public void Init(Dispatcher dispatcher)
        {
        }

        /// <summary>
        /// Only PatientControlModel items with a non-blank Url open anything; other item types and
        /// blank URLs are ignored silently.
        /// </summary>
        public void OpenButtonClick(int hwnd, IPatientItem patientItem)
        {
            var patientControlModel = patientItem as PatientControlModel;
            if (patientControlModel  != null)
            {
                var url = patientControlModel.Url;
                if (!string.IsNullOrWhiteSpace(url))
                {
                    valvivex.etransaction.Tools.Helper.OpenUrl(url);
                }
            }
        }

        public void UndeleteButtonClick(int hwnd, string id)
        {
            this.parent.UndeletePatientButtonClick(hwnd, id);
        }

        /// <summary>
        /// Call with each new response; passing null empties the conflict list, clears the original
        /// patient and collapses the panel.
        /// </summary>
        internal void UpdateServerStatus(EnrollPatientOutputWrapper serverStatus)
        {
            this.serverStatus = serverStatus;

            if (serverStatus != null && serverStatus.ConflictPatientsForAssign != null)
            {
                // Each conflict gets a fresh wrapper with this model as its parent, so items from
                // an earlier response are never reused.
                var list = from p in serverStatus.ConflictPatientsForAssign select ConflictPatientForAssignModel.Create(p, this);
                this.availableConflictPatients = list.ToArray();
            }
            else
            {
                this.availableConflictPatients = new IPatient[] { };
            }
            
            // When there is no original patient the previous originalPatient is cleared.
            if (serverStatus != null && serverStatus.OriginalPatient != null)
            {
                this.originalPatient = new PatientDetailIG2Adaptor(serverStatus.OriginalPatient, this);
            }
            else
            {
                this.originalPatient = null;
            }

            // Visibility is included because it is computed from the newly stored serverStatus.
            var propertyNames = new[] {
                nameof(this.AvailableConflictPatients),
                nameof(this.OriginalPatient),
                nameof(this.Visibility),
            };
            
            foreach (var propertyName in propertyNames)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Implemented by the owner of the panel; each operation receives the window handle passed
        /// down from the view.
        /// </summary>
        public interface IConflictPatientControlModelParent : IIntegrationSystemAware
        {
            AssignPatientOutputWrapper AssignPatient(int hwnd, string id);

            EnrollPatientOutputWrapper CreatePatient(int hwnd);

            BaseWrapper UndeletePatientButtonClick(int hwnd, string id);
        }
    }
}
