/*
 * Represents one user counted against the licence as a list row with an action that disconnects
 * that user. Display values come from the doctor details attached to the entry, with fallbacks
 * when they are missing. Executing the command with "assign" asks the parent to remove the user by
 * its TokenHash and Zam values.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using valvivex.eneschopenka.etransaction.Wrapper;
    using valvivex.etransaction.Integration;
    using valvivex.lib;
    using System;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Threading;

    public class UsedDoctorModel : IModel, INotifyPropertyChanged, ICommand, IIntegrationSystemAware
    {
        private readonly IUsedDoctorModelParent parent;
        /// <summary>
        /// Must not be null: every getter reads it without a check, though its G2Doctor may be
        /// null.
        /// </summary>
        private readonly UsedDoctor usedDoctor;

        public UsedDoctorModel(IUsedDoctorModelParent parent, UsedDoctor usedDoctor)
        {
            this.parent = parent;
            this.usedDoctor = usedDoctor;
        }

        public event EventHandler CanExecuteChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public string AssignButtonTooltip
        {
            get
            {
                return string.Format("Stiskem tlačítka dojde k odpojení uživatele {0} (zam: {1}) od systému {2}.", this.usedDoctor.G2Doctor?.FullName, this.UserId, this.SystemName);
            }
        }

        /// <summary>
        /// Without a non-blank name, falls back to a label built from Zam, so Zam 42 with no doctor
        /// details shows the label with id 42.
        /// </summary>
        public string FullName
        {
            get
            {
                var result = this.usedDoctor.G2Doctor?.FullName;
                if (string.IsNullOrWhiteSpace(result))
                {
                    result = string.Format("Uživatel s id {0}", this.usedDoctor.Zam);
                }

                return result;
            }
        }

        public string Icp
        {
            get { return this.usedDoctor.G2Doctor?.Icp; }
        }

        public string IntegrationSystemCode => this.parent.IntegrationSystemCode;

        public string Odbornost
        {
            get { return this.usedDoctor.G2Doctor?.Odbornost; }
        }

        public string Role
        {
            get { return this.usedDoctor.G2Doctor?.Role; }
        }

        public string SystemName => this.parent.SystemName;

        /// <summary>
        /// Adds the UserId in parentheses only when it is non-blank; otherwise returns the name
        /// alone, which is null when doctor details are missing.
        /// </summary>
        public string Tooltip
        {
            get
            {
                string result = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.UserId))
                {
                    result = string.Format("{0} (zam: {1})", this.usedDoctor.G2Doctor?.FullName, this.UserId);
                }
                else
                {
                    result = this.usedDoctor.G2Doctor?.FullName;
                }

                return result;
            }
        }

        public string UserId
        {
            get
            {
                return this.usedDoctor.G2Doctor?.UserId;
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Only "assign" is handled; any other parameter, null included, throws
        /// NotImplementedException, so the view must pass exactly that string.
        /// </summary>
        public void Execute(object parameter)
        {
            var parameterString = parameter as string;
            if (parameterString != null && parameterString.Equals("assign"))
            {
                this.parent.RemoveDoctor(this.usedDoctor.TokenHash, this.usedDoctor.Zam);
            }
            else
            {
                throw new NotImplementedException(string.Format("Parametr {0} není podporován.", parameter));
            }
        }

        public void Init(Dispatcher dispatcher)
        {
        }

        /// <summary>
        /// Implemented by the owner of the list, which performs the removal.
        /// </summary>
        public interface IUsedDoctorModelParent : IIntegrationSystemAware
        {
            void RemoveDoctor(string tokenHash, string selectedZam);
        }
    }
}
