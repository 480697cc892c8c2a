/*
 * InviteUserWindowModel is built with a backend service and with the identifiers hwnd,
 * integracion, prac, zam and izam, which it passes unchanged into every service call. It owns
 * three child models (invitation sending, error display and licence violation) and hands each one
 * itself as parent. Init stores the dispatcher, initializes two of the children and then calls
 * Refresh. Refresh fetches the invitation proposal, and UpdateStatus pushes it, or null, to all
 * three children and to Doc. ActivateDemo and a finished upgrade status also lead to a Refresh.
 * InviteUserWindow queues Init when its DataContext changes, and its Refresh button calls Refresh.
 */
using valvivex.etransaction.Integration;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.eneschopenka.UI;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// Implements the parent interfaces of its child models, so the children read shared state
    /// (Doc, SystemName) and call actions (SendUserInvitation, ActivateDemo) back through this one
    /// object.
    /// </summary>
    public class InviteUserWindowModel : IDisposable, IModel, System.ComponentModel.INotifyPropertyChanged, IIntegrationSystemAware, SendInvitationControlModel.ISendInvitationControlModelParent, UserInvitationDetailControlModel.IUserInvitationDetailModelParent, LicenceViolationControlModel.ILicenceViolationControlModelParent, ErrorControlModel.IErrorControlModelParent
    {
        #region startup functions

        /// <summary>
        /// Backend operations used by this model. Most of them take the window handle plus the
        /// integracion, prac and zam identifiers.
        /// </summary>
        public interface IIntegrationService
        {
            XmlDocument UpgradePostgres();

            XmlDocument UpgradePostgresStatus();

            BaseWrapper ActivateDemo(int hwnd, string integracion, string prac, string zam);

            GetUserInvitationProposalOutputWrapper GetUserInvitationProposal(int hwnd, string integracion, string prac, string zam, string izam);

            EnrollUserAndWorkspaceOutputWrapper RemoveUser(int hwnd, string integracion, string prac, string zam, string tokenHash, string selectedZam);

            EnrollUserAndWorkspaceOutputWrapper SendUserInvitation(int hwnd, string integracion, string prac, string zam, string salutationBefore, string firstName, string lastName, string salutationAfter, string email, string invitedZam);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private readonly ErrorControlModel errorControlModel;

        private readonly int hwnd;

        private readonly string integracion;

        private readonly IntegrationSystemInfo integrationSystem;

        private readonly IIntegrationService integrationService;

        private readonly string izam;

        private readonly LicenceViolationControlModel licenceViolationControlModel;

        private readonly string prac;

        private readonly SendInvitationControlModel sendInvitationControlModel;

        private readonly string zam;

        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        private Dispatcher dispatcher;

        /// <summary>
        /// Holds the last proposal accepted by Refresh. It is null before the first Refresh and
        /// after a failed one, and Doc returns null in both cases.
        /// </summary>
        private GetUserInvitationProposalOutputWrapper serverStatus;

        public InviteUserWindowModel(IIntegrationService integrationService, int hwnd, string integracion, string prac, string zam, string izam, string aisType)
        {
            this.integrationService = integrationService;
            this.hwnd = hwnd;
            this.integracion = integracion;
            // SystemName and IntegrationSystemCode are read from this resolved info, not from the
            // raw integracion string.
            this.integrationSystem = IntegrationSystemInfo.Resolve(integracion);
            this.prac = prac;
            this.zam = zam;
            this.izam = izam;

            // The children are created before any dispatcher exists. Only the invitation and error
            // models later receive Init; the licence model gets only status updates.
            sendInvitationControlModel = new SendInvitationControlModel(this);
            errorControlModel = new ErrorControlModel(this);
            licenceViolationControlModel = new LicenceViolationControlModel(this, aisType);
        }

        #endregion startup functions

        #region ISendInvitationControlModelParent Members

        public JObject Doc => serverStatus?.Json;

        public ErrorControlModel ErrorModel => errorControlModel;

        public string IntegrationSystemCode => integrationSystem.IntegrationSystemCode;

        public LicenceViolationControlModel LicenceViolationModel => licenceViolationControlModel;

        public SendInvitationControlModel SendInvitationModel => sendInvitationControlModel;

        public string SystemName => integrationSystem.SystemName;

        #endregion ISendInvitationControlModelParent Members

        #region UserInvitationDetailControlModel.IUserInvitationDetailModelParent Members

        public void ActivateDemo()
        {
            // The service result goes through CheckResult with the window handle. Its return value
            // is not examined, and Refresh runs next.
            integrationService.ActivateDemo(hwnd, integracion, prac, zam).CheckResult(hwnd);
            Refresh();
        }

        public void Dispose()
        {
        }

        public void Init(Dispatcher dispatcher)
        {
            // The dispatcher and the two children are set up before Refresh, so the first
            // UpdateStatus reaches children that are already initialized.
            this.dispatcher = dispatcher;
            errorControlModel.Init(dispatcher);
            sendInvitationControlModel.Init(dispatcher);

            Refresh();
        }

        public void RemoveUser(string tokenHash, string selectedZam)
        {
            // Sends the token hash and selected zam along with the identifiers fixed at
            // construction.
            integrationService.RemoveUser(hwnd, integracion, prac, zam, tokenHash, selectedZam);
        }

        public void SendUserInvitation(
            int hwnd,
            string salutationBefore,
            string firstName,
            string lastName,
            string salutationAfter,
            string email,
            string invitedZam)
        {
            // Writes the invitee's salutations, names and email to the trace output.
            Trace.WriteLine($"SendUserInvitation|{salutationBefore}|{firstName}|{lastName}|{salutationAfter}|{email}");

            try
            {
                // Uses the hwnd argument, not the field, both for the service call and as the
                // owner of the message boxes. The success box appears only when CheckResult
                // returns true.
                if (integrationService.SendUserInvitation(
                        hwnd,
                        integracion,
                        prac,
                        zam,
                        salutationBefore,
                        firstName,
                        lastName,
                        salutationAfter,
                        email,
                        invitedZam
                    ).CheckResult(hwnd))
                {
                    System.Windows.Forms.MessageBox.Show(UIHelper.WindowFromHandle(new IntPtr(hwnd)), "Odeslání proběhlo v pořádku.");
                }
            }
            catch (System.IO.IOException e)
            {
                // Only IOException is caught and shown here. Any other exception propagates to the
                // caller.
                System.Windows.Forms.MessageBox.Show(
                    UIHelper.WindowFromHandle(new IntPtr(hwnd)), $"Chyba při odesílání pozvánky {e.Message}", "SendUserInvitation",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        #endregion UserInvitationDetailControlModel.IUserInvitationDetailModelParent Members

        internal void Refresh()
        {
            // A null result and a result that carries an Exception both become a null status. The
            // children therefore never receive a failed response object.
            GetUserInvitationProposalOutputWrapper serverStatus = integrationService.GetUserInvitationProposal(hwnd, integracion, prac, zam, izam);

            if (serverStatus == null || serverStatus.Exception != null)
            {
                UpdateStatus(null);
            }
            else
            {
                UpdateStatus(serverStatus);
            }
        }

        private void UpdateStatus(GetUserInvitationProposalOutputWrapper serverStatus)
        {
            // All three children receive the same object that Doc exposes, in the order sending,
            // error, licence.
            this.serverStatus = serverStatus;

            sendInvitationControlModel.UpdateServerStatus(serverStatus);
            errorControlModel.UpdateServerStatus(serverStatus);
            licenceViolationControlModel.UpdateServerStatus(serverStatus);
        }

        public void UpgradePostgres()
        {
            integrationService.UpgradePostgres();
        }

        public XmlDocument UpgradePostgresStatus()
        {
            // Meant for repeated status checks. When ErrorControlModel.IsUpgradeFinised accepts
            // the document, the proposal is reloaded. The document is returned in either case.
            XmlDocument doc = integrationService.UpgradePostgresStatus();
            if (ErrorControlModel.IsUpgradeFinised(doc))
            {
                Refresh();
            }
            return doc;
        }
    }

    /// <summary>
    /// Interaction logic for InviteUserWindow.xaml
    /// </summary>
    public partial class InviteUserWindow : Window
    {
        public InviteUserWindow()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                // Same deferred Init as in the enroll window; DataContext must be a non-null
                // IModel when the queued call runs.
                Dispatcher.BeginInvoke(DispatcherPriority.DataBind, (Action)delegate () {
                    ((IModel)DataContext).Init(Dispatcher);
                });
            };
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Any other DataContext type makes the button do nothing.
            var userControlModel = DataContext as InviteUserWindowModel;
            if (userControlModel != null)
            {
                userControlModel.Refresh();
            }
        }
    }
}
