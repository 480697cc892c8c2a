/*
 * View model for the enrolled user's detail panel. Each shown field is read live from the last
 * EnrollUserAndWorkspaceOutputWrapper through null-conditional access, so a missing status or user
 * detail yields null rather than an exception. UpdateServerStatus only swaps in the new status and
 * raises PropertyChanged for each bound name. The getters compute the new values when the view
 * reads them again. Disconnect requests are passed to the parent.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class UserDetailControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
    {
        private readonly IUserDetailControlModelParent parent;

        public UserDetailControlModel(IUserDetailControlModelParent parent)
        {
            this.parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Dynamic properties

        private EnrollUserAndWorkspaceOutputWrapper serverStatus;

        // Binded properties

        public string Approved
        {
            get { return serverStatus?.UserDetail?.Approved; }
        }

        public string Email
        {
            get { return serverStatus?.UserDetail?.Email; }
        }

        public string FirstName
        {
            get { return serverStatus?.UserDetail?.FirstName; }
        }

        public string Id
        {
            get { return serverStatus?.UserDetail?.Id; }
        }

        public string IntegrationSystemCode => parent.IntegrationSystemCode;

        public string LastName
        {
            get { return serverStatus?.UserDetail?.LastName; }
        }

        public string Phone
        {
            get { return serverStatus?.UserDetail?.Phone; }
        }

        public string Role
        {
            get
            {
                var roles = serverStatus?.UserDetail?.Member?.Roles;
                // Example: roles named A and B give "A,B". A null or empty role list shows the
                // fixed text "neznámé".
                return roles == null || roles.Length == 0 ? "neznámé" : string.Join(",", roles.Select(r => r.Name).ToArray());
            }
        }

        public string SystemName => parent.SystemName;

        public Visibility Visibility
        {
            get
            {
                // The panel needs both the status and its user detail. It is also hidden when the
                // helper reports a licence violation.
                var show = serverStatus != null && serverStatus.UserDetail != null;

                var licenceHelper = new LicenceControlHelper(serverStatus?.LicenceStatus);
                if (licenceHelper.IsLicenceViolation) show = false;

                return show ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        // Control commands

        public void DisconnectButtonClick()
        {
            // The model does no disconnect work itself; the parent carries it out.
            parent.DisconnectCurrentUser();
        }

        // Interface implementation

        public void Init(Dispatcher dispatcher)
        {
        }

        // Internal methods

        internal void UpdateServerStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
        {
            // Nothing is cached, so the getters return the new values as soon as the notifications
            // below prompt a re-read.
            this.serverStatus = serverStatus;
            // These strings must match the bound property names exactly, or bindings will not
            // refresh.
            var bindedProperties = new string[] {
                "Visibility",
                "FirstName",
                "LastName",
                "Id",
                "Approved",
                "Phone",
                "Email",
                "IsDoctor",
                "IsNurse",
                "Role"
            };
            foreach (var bindedProperty in bindedProperties)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(bindedProperty));
            }
        }

        /// <summary>
        /// The parent provides the system identity and carries out the disconnect of the current
        /// user.
        /// </summary>
        public interface IUserDetailControlModelParent : IIntegrationSystemAware
        {
            void DisconnectCurrentUser();
        }
    }
}
