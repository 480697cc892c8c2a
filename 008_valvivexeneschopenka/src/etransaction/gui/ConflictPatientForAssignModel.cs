/*
 * Shows one candidate patient in a patient conflict and acts as the command for that patient's
 * buttons. It wraps a PatientControlModel for the displayed fields. Execute maps the command
 * parameter to one of three parent callbacks. Which buttons are enabled depends on whether the
 * inner patient is archived. Which assign caption is shown depends on whether the inner Pac value
 * is blank.
 */
using System;
using System.Windows.Input;
using valvivex.etransaction.Integration;
using valvivex.etransaction.Tools;
using valvivex.eneschopenka.etransaction.Wrapper;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class ConflictPatientForAssignModel : ICommand, IPatient, IIntegrationSystemAware
    {
        private readonly PatientControlModel inner;
        private readonly IConflictPatientForAssignModelParent parent;

        public ConflictPatientForAssignModel(IConflictPatientForAssignModelParent parent)
        {
            inner = new PatientControlModel(parent);
            this.parent = parent;
        }

#pragma warning disable 0067
        public event EventHandler CanExecuteChanged;
#pragma warning restore 0067

        /// <summary>
        /// A blank, null or whitespace Pac gives the first caption, and any other value gives the
        /// second.
        /// </summary>
        public string AssignButtonCaption => string.IsNullOrWhiteSpace(inner.Pac) ? "Propojit s tímto pacientem" : "Přepojit tomuto pacienta";

        /// <summary>
        /// Assign and Open are enabled exactly when Undelete is not, so an archived patient can
        /// only be undeleted.
        /// </summary>
        public bool AssignButtonEnabled => !UndeleteButtonEnabled;

        public string IntegrationSystemCode => parent.IntegrationSystemCode;

        public bool OpenButtonEnabled => !UndeleteButtonEnabled;

        public IPatientItem P => inner;

        public string SystemName => parent.SystemName;

        /// <summary>
        /// This is an ordinal, case-sensitive comparison. Only the exact string "true" counts as
        /// archived, and "True" or null leaves the patient active.
        /// </summary>
        public bool UndeleteButtonEnabled => string.Equals("true", inner.IsArchived);

        /// <summary>
        /// The inner model is built first and filled only afterwards by Update, so the wrapper
        /// exists before any data is loaded.
        /// </summary>
        public static ConflictPatientForAssignModel Create(ConflictPatientWrapper conflictPatientForAssign, IConflictPatientForAssignModelParent parent)
        {
            ConflictPatientForAssignModel result = new ConflictPatientForAssignModel(parent);
            result.Update(conflictPatientForAssign);
            return result;
        }

        /// <summary>
        /// CanExecute is always true and CanExecuteChanged is never raised. The enabled state
        /// therefore comes from the *ButtonEnabled properties, not from the command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The XAML passes "assign", "open" or "undelete" as the parameter. A non-string or any
        /// other value throws NotImplementedException. Each callback gets 0 as its window handle.
        /// </summary>
        public void Execute(object parameter)
        {
            switch (parameter as string)
            {
                case "assign":
                    parent.AssignButtonClick(0, P.Id);
                    break;
                case "open":
                    parent.OpenButtonClick(0, P);
                    break;
                case "undelete":
                    parent.UndeleteButtonClick(0, P.Id);
                    break;
                default:
                    throw new NotImplementedException(string.Format("Parametr {0} není podporován.", parameter));
            }
        }

        public void Update(ConflictPatientWrapper conflictPatientForAssign)
        {
            inner.Update(conflictPatientForAssign);
        }

        public interface IConflictPatientForAssignModelParent : IIntegrationSystemAware
        {
            void AssignButtonClick(int hwnd, string id);

            void OpenButtonClick(int hwnd, IPatientItem patientItem);

            void UndeleteButtonClick(int hwnd, string id);
        }
    }
}
