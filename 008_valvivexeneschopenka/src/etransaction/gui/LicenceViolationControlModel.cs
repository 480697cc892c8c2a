/*
 * Presents licence status to the licence-violation view. A parent supplies the integration system
 * details and performs the demo activation and user removal. Server status arrives through
 * UpdateServerStatus, and all status-dependent properties are computed from it on each read.
 * UpdateServerStatus then raises PropertyChanged for those properties so bindings re-read them.
 * Before the first update the status is null, and the derived properties get null inputs from the
 * null-conditional chains. Used-doctor rows are rebuilt on every read with this model as their
 * parent, so their remove actions reach RemoveDoctor and then the parent.
 */
using System;
using System.ComponentModel;
using System.Linq;

using valvivex.etransaction.Integration;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class LicenceViolationControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware, UsedDoctorModel.IUsedDoctorModelParent
    {
        /// <summary>
        /// Implemented by the owner of this model. Demo activation and user removal are forwarded
        /// here unchanged.
        /// </summary>
        public interface ILicenceViolationControlModelParent : IIntegrationSystemAware
        {
            void ActivateDemo();
            void RemoveUser(string tokenHash, string selectedZam);
        }

        /// <summary>
        /// Stored as passed. Product maps it through LicenceControlHelper.AisTypeToProduct on every
        /// read.
        /// </summary>
        private readonly string aistype;
        private readonly ILicenceViolationControlModelParent parent;
        /// <summary>
        /// Replaced only by UpdateServerStatus. It stays null until the first update.
        /// </summary>
        private BaseWrapper serverStatus;

        public LicenceViolationControlModel(ILicenceViolationControlModelParent parent, string aisType)
        {
            this.aistype = aisType;
            this.parent = parent;
        }

        /// <summary>
        /// Visible exactly when LicenceControlHelper reports a licence violation for the current
        /// status.
        /// </summary>
        public System.Windows.Visibility Visibility
        {
            get
            {
                var helper = new LicenceControlHelper(serverStatus?.LicenceStatus);

                if (!helper.IsLicenceViolation)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        public string IntegrationSystemCode
        {
            get
            {
                return parent.IntegrationSystemCode;
            }
        }

        public string Product
        {
            get
            {
                return LicenceControlHelper.AisTypeToProduct(aistype);
            }
        }

        public string SystemName
        {
            get
            {
                return parent.SystemName;
            }
        }

        /// <summary>
        /// Rebuilt on each read from the current status and the parent's system name.
        /// </summary>
        public string Message
        {
            get
            {
                return new LicenceControlHelper(serverStatus?.LicenceStatus, SystemName).Message;
            }
        }

        /// <summary>
        /// Creates new UsedDoctorModel objects on every read, each pointing back to this model. Any
        /// null in the chain gives an empty array, not null.
        /// </summary>
        public UsedDoctorModel[] UsedDoctors
        {
            get
            {
                var usedDoctorModels = serverStatus?.LicenceStatus?.UsedDoctors?.Select(d => new UsedDoctorModel(this, d)).ToArray();
                return usedDoctorModels != null ? usedDoctorModels : new UsedDoctorModel[0];
            }
        }

        /// <summary>
        /// Visible only when DemoMode equals the string "none". A null status or DemoMode, or any
        /// other value, keeps the button collapsed.
        /// </summary>
        public System.Windows.Visibility ActivateDemoVisibility
        {
            get
            {
                var visibility = System.Windows.Visibility.Collapsed;
                var demoMode = this.serverStatus?.LicenceStatus?.DemoMode;

                if ("none".Equals(demoMode))
                {
                    visibility = System.Windows.Visibility.Visible;
                }

                return visibility;
            }
        }

        public event EventHandler CanExecuteChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public void ActivateDemo()
        {
            this.parent.ActivateDemo();
        }

        public void Init(System.Windows.Threading.Dispatcher dispatcher)
        {

        }

        /// <summary>
        /// Reached through UsedDoctorModel.IUsedDoctorModelParent and forwarded to the parent's
        /// RemoveUser with the same arguments.
        /// </summary>
        public void RemoveDoctor(string tokenHash, string selectedZam)
        {
            this.parent.RemoveUser(tokenHash, selectedZam);
        }

        /// <summary>
        /// Stores the new status before raising events, so handlers read the new values. Only the
        /// four status-dependent properties are announced. IntegrationSystemCode, Product and
        /// SystemName do not depend on the status. Events are raised on the caller's thread.
        /// </summary>
        internal void UpdateServerStatus(BaseWrapper serverStatus)
        {
            this.serverStatus = serverStatus;

            foreach (var property in new string[] { nameof(Visibility), nameof(Message), nameof(UsedDoctors), nameof(ActivateDemoVisibility) })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
