/*
 * View model that shows the patient-import confirmation only while the parent reports the import
 * as explicitly not allowed. Visibility reads the parent's WasPatientImportAllowed on every
 * access. UpdateServerStatus ignores the status it receives and only raises PropertyChanged for
 * Visibility, so the binding queries the parent again. Confirming calls the parent's
 * AllowPatientImport directly.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.lib;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class PatientImportConfirmationControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
    {
        private readonly IPatientImportConfirmationControlModelParent parent;

        public PatientImportConfirmationControlModel(IPatientImportConfirmationControlModelParent parent)
        {
            this.parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string IntegrationSystemCode => parent.IntegrationSystemCode;
        public string SystemName => parent.SystemName;
        public Visibility Visibility
        {
            get
            {
                bool? x = this.parent.WasPatientImportAllowed;
                // Only a value of false shows the control. Both true and null (not yet known)
                // collapse it.
                if (!(x.HasValue && x.Value == false))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public void AllowPatientImport()
        {
            parent.AllowPatientImport();
        }
        public void Init(Dispatcher dispatcher)
        {
        }

        internal void UpdateServerStatus(BaseWrapper serverStatus)
        {
            foreach (string propertyName in new string[] {
                        nameof(Visibility)
                })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public interface IPatientImportConfirmationControlModelParent : IIntegrationSystemAware
        {
            bool? WasPatientImportAllowed { get; }

            void AllowPatientImport();
        }
    }
}
