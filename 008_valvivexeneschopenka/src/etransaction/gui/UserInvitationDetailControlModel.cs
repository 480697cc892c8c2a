/*
 * View model for the user-invitation detail panel. The panel is shown only when an enrolment
 * status exists that has no user detail but does have an invitation status, and the licence helper
 * reports no violation. UpdateServerStatus stores the status and raises PropertyChanged for
 * Visibility. The integration code and system name come from the parent.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Tools = valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    public partial class UserInvitationDetailControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
    {
        private readonly IUserInvitationDetailModelParent parent;
        private EnrollUserAndWorkspaceOutputWrapper serverStatus;

        public UserInvitationDetailControlModel(IUserInvitationDetailModelParent parent)
        {
            this.parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string IntegrationSystemCode => parent.IntegrationSystemCode;
        public string InvitationDetail { get; }
        public string SystemName => parent.SystemName;

        public Visibility Visibility
        {
            get
            {
                // For example, an invitation status with a non-null UserDetail hides the panel,
                // because the user is already known.
                bool visible = serverStatus != null
                                && serverStatus.UserDetail == null
                                && serverStatus.InvitationStatus != null;

                LicenceControlHelper licenceStatus = new LicenceControlHelper(serverStatus?.LicenceStatus);
                if (licenceStatus.IsLicenceViolation)
                {
                    visible = false;
                }

                return visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public void Init(Dispatcher dispatcher)
        {
        }

        internal void UpdateServerStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
        {
            // The status is stored first so the getter evaluates the new status when the
            // notification fires.
            this.serverStatus = serverStatus;
            foreach (string propertyName in new string[] {
                nameof(Visibility),
                })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
