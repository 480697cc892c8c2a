/*
 * View model for the user-invitation form. It holds editable name and email fields, shows the form
 * only when a server proposal exists and the licence allows it, and forwards the send to its
 * parent. UpdateServerStatus copies the proposal into the fields, or clears them to empty strings
 * when it is null. It then raises PropertyChanged for each bound property. The field setters raise
 * no notifications, so the view refreshes only through UpdateServerStatus.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class SendInvitationControlModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
    {
        /// <summary>
        /// Supplies the system code and name and receives the send request. The properties and
        /// SendButtonClick dereference it without a check.
        /// </summary>
        private readonly ISendInvitationControlModelParent parent;

        public SendInvitationControlModel(ISendInvitationControlModelParent parent)
        {
            this.parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Dynamic properties

        private GetUserInvitationProposalOutputWrapper serverStatus;

        // Binded properties

        public string SalutationAfter { get; set; }
        public string SalutationBefore { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        
        public string IntegrationSystemCode => parent.IntegrationSystemCode;
        public string SystemName => parent.SystemName;

        public Visibility Visibility
        {
            get
            {
                // A null status hides the form. A present status is also hidden when the helper
                // reports a licence violation.
                var show = serverStatus != null;

                var licenceHelper = new LicenceControlHelper(serverStatus?.LicenceStatus);
                if (licenceHelper.IsLicenceViolation) show = false;

                return show ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        // Interface implementation

        public void Init(Dispatcher dispatcher)
        {
        }

        public void SendButtonClick(int hwnd)
        {
            // The current field values are sent as held, with the invited zam fixed to the literal
            // "999".
            parent.SendUserInvitation(hwnd, SalutationBefore, FirstName, LastName, SalutationAfter, Email, "999");
        }

        // Internal methods

        internal void UpdateServerStatus(GetUserInvitationProposalOutputWrapper serverStatus)
        {
            // The raw status is kept so the Visibility getter can recompute from it.
            this.serverStatus = serverStatus;
            if (serverStatus != null)
            {
                var user = serverStatus;
                SalutationAfter = user.SalutationAfter;
                SalutationBefore = user.SalutationBefore;
                FirstName = user.FirstName;
                LastName = user.LastName;
                Email = user.Email;
            }
            else
            {
                SalutationAfter = "";
                SalutationBefore = "";
                FirstName = "";
                LastName = "";
                Email = "";
            }

            // These strings must match the property names exactly, or bound views will not
            // refresh. Visibility is listed because it depends on the new status.
            var bindedProperties = new string[]
            {
                "SalutationAfter",
                "SalutationBefore",
                "FirstName",
                "LastName",
                "Email",
                "Visibility"
            };
            foreach (var bindedProperty in bindedProperties)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(bindedProperty));
            }
        }

        /// <summary>
        /// The parent provides the system identity through IIntegrationSystemAware and carries out
        /// the invitation send.
        /// </summary>
        public interface ISendInvitationControlModelParent : IIntegrationSystemAware
        {
            void SendUserInvitation(int hwnd, string salutationBefore, string firstName, string lastName, string salutationAfter, string email, string invitedZam);
        }
    }
}
