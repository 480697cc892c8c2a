/*
 * Drives the enrollment window that links the current user and workplace to the integration
 * service. It owns eight child control models and passes itself to each of them as their parent.
 * Every user action calls the service synchronously and then runs Refresh. Refresh fetches the
 * enrollment status asynchronously through a delegate, and each call in flight is tracked in
 * pendingOperations. When a call finishes, its result is marshalled to the dispatcher and pushed
 * to every child model. A one-second timer keeps the progress bar's bindings refreshing while a
 * call is running. Init must be called before Refresh, ActivateDemo or Dispose, because it creates
 * the dispatcher and the timer they use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Xml;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.etransaction.Tools;
using valvivex.lib;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.gui
{
	public class EnrollUserAndWorkspaceWindowModel : IDisposable, IModel, INotifyPropertyChanged, IIntegrationSystemAware, SendInvitationControlModel.ISendInvitationControlModelParent, ApiCodeUserEnterWindowModel.IApiCodeUserEnterControlModelParent, UserDetailControlModel.IUserDetailControlModelParent, UserInvitationDetailControlModel.IUserInvitationDetailModelParent, WorkplaceDetailControlModel.IWorkplaceDetailControlModelParent, AssignWorkplaceControlModel.IAssignWorkplaceControlModelParent, AssignWorkspaceNeededControlModel.AssignWorkspaceNeededControlModelParent, LicenceViolationControlModel.ILicenceViolationControlModelParent, ErrorControlModel.IErrorControlModelParent
	{
		/// <summary>
		/// When aisType equals this value exactly, the help button is hidden.
		/// </summary>
		private const string MEDICUS_AISTYPE = "MEDICUS";
		private readonly string aisType;
		private readonly ApiCodeUserEnterWindowModel apiCodeUserEnterControlModel;
		private readonly AssignWorkplaceControlModel assignWorkplaceControlModel;
		private readonly AssignWorkspaceNeededControlModel assignWorkspaceNeededControlModel;

		/// <summary>
		/// The service method is held as a delegate so that Refresh can start it with BeginInvoke
		/// and finish it with EndInvoke in RefreshCallback.
		/// </summary>
		private readonly EnrollUserAndWorkspaceCallback enrollUserAndWorkspaceCallback;
		private readonly ErrorControlModel errorControlModel;

		private readonly int hwnd;


		private readonly string integracion;

		private readonly IIntegrationService integrationService;

		private readonly IntegrationSystemInfo integrationSystem;
		private readonly LicenceViolationControlModel licenceViolationControlModel;

		/// <summary>
		/// Each in-flight status request is keyed by its IAsyncResult and holds its start time. An
		/// empty dictionary means the controls are enabled and the progress bar is hidden.
		/// </summary>
		private readonly ConcurrentDictionary<IAsyncResult, DateTime> pendingOperations = new ConcurrentDictionary<IAsyncResult, DateTime>();
		private readonly string prac;

		private readonly UserDetailControlModel userDetailControlModel;
		private readonly UserInvitationDetailControlModel userInvitationDetailControlModel;
		private readonly JObject userJson;
		private readonly WorkplaceDetailControlModel workplaceDetailControlModel;

		private readonly string zam;
		private Dispatcher dispatcher;
		private DispatcherTimer dispatcherTimer;

		/// <summary>
		/// Holds the last successful status, and null before the first result or after a failed
		/// one. The button properties read it.
		/// </summary>
		private EnrollUserAndWorkspaceOutputWrapper serverStatus;

		public EnrollUserAndWorkspaceWindowModel(IIntegrationService integrationService, int hwnd, string integracion, string prac, string zam, JObject userJson, string aisType)
		{
			this.aisType = aisType;
			this.userJson = userJson;
			this.integrationService = integrationService;
			// Binding the delegate here fixes which service instance every Refresh calls.
			enrollUserAndWorkspaceCallback = integrationService.EnrollUserAndWorkspace;
			this.hwnd = hwnd;
			this.integracion = integracion;
			integrationSystem = IntegrationSystemInfo.Resolve(integracion);
			this.prac = prac;
			this.zam = zam;
			apiCodeUserEnterControlModel = new ApiCodeUserEnterWindowModel(this);
			userDetailControlModel = new UserDetailControlModel(this);
			userInvitationDetailControlModel = new UserInvitationDetailControlModel(this);
			workplaceDetailControlModel = new WorkplaceDetailControlModel(this);
			assignWorkplaceControlModel = new AssignWorkplaceControlModel(this);
			assignWorkspaceNeededControlModel = new AssignWorkspaceNeededControlModel(this);
			errorControlModel = new ErrorControlModel(this);
			licenceViolationControlModel = new LicenceViolationControlModel(this, aisType);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ApiCodeUserEnterWindowModel ApiCodeUserEnterModel => apiCodeUserEnterControlModel;

		/// <summary>
		/// The update caption appears only when the user status is exactly "tokenknown". A null
		/// status gives the enter caption.
		/// </summary>
		public string ApiKeyButtonContent => "tokenknown".Equals(this?.serverStatus?.UserStatus) ? "Aktualizovat propojovací kód (API klíč)" : "Zadat propojovací kód (API klíč)";

        public Visibility ApiKeyButtonVisibility
        {
            get
            {
                Visibility visibility = Visibility.Visible;
                // The key button is hidden until a status has arrived and also while
                // LicenceControlHelper reports a licence violation.
                if (serverStatus == null || new LicenceControlHelper(serverStatus?.LicenceStatus).IsLicenceViolation)
                {
                    visibility = Visibility.Collapsed;
                }
                return visibility;
            }
        }

        public AssignWorkplaceControlModel AssignWorkplaceModel => assignWorkplaceControlModel;

		public AssignWorkspaceNeededControlModel AssignWorkspaceNeededModel => assignWorkspaceNeededControlModel;

		/// <summary>
		/// True only when no status request is in flight.
		/// </summary>
		public bool ControlsEnabled => pendingOperations.Count == 0;

		public Visibility DevelVisibility
		{
			get
			{
				var result = Visibility.Collapsed;
				// The developer controls are shown only when the "developer" app setting is
				// exactly "1". A missing setting hides them.
				if ("1".Equals(ConfigurationManager.AppSettings["developer"]))
				{
					result = Visibility.Visible;
				}
				return result;
			}
		}

		/// <summary>
		/// Exposes the raw JSON of the last successful status for the developer view.
		/// </summary>
		public JObject Doc => serverStatus?.Json;

        public ErrorControlModel ErrorModel => errorControlModel;

        public Visibility HelpButtonVisible
        {
            get
            {
                Visibility visibility = Visibility.Visible;
                if (MEDICUS_AISTYPE.Equals(aisType))
                {
                    visibility = Visibility.Collapsed;
                }
                return visibility;
            }
        }

        public string IntegrationSystemCode => integrationSystem.IntegrationSystemCode;

		public LicenceViolationControlModel LicenceViolationModel => licenceViolationControlModel;

		/// <summary>
		/// Yields a value from 0 to 99 that cycles as time passes, which is how the bar animates.
		/// Each loop pass reads the start time of the first snapshot entry, so the result is that
		/// entry's elapsed milliseconds modulo 100. For example, 1234 ms gives 34. An empty
		/// dictionary gives 0. The setter discards values, so a two-way binding has no effect.
		/// </summary>
		public int ProgressBarValue
		{
			get
			{
				var result = 0;
				var ops = pendingOperations.ToArray();
				foreach (var op in ops)
				{
					var now = ops[0].Value;
					var millis = (int) DateTime.Now.Subtract(now).TotalMilliseconds;
					millis %= 100;
					if (millis > result)
					{
						result = millis;
					}
				}

				return result;
			}
			set { }
		}

		public Visibility ProgressBarVisibility => !ControlsEnabled ? Visibility.Visible : Visibility.Hidden;

		public string SystemName => integrationSystem.SystemName;

		public UserDetailControlModel UserDetailModel => userDetailControlModel;

		public UserInvitationDetailControlModel UserInvitationDetailModel => userInvitationDetailControlModel;

		public WorkplaceDetailControlModel WorkplaceDetailModel => workplaceDetailControlModel;

		public void ActivateDemo()
		{
			// The same pattern is used by the other actions that follow: call the service
			// synchronously, pass the result to CheckResult with the window handle, then re-fetch
			// the status.
			integrationService.ActivateDemo(hwnd, integracion, prac, zam).CheckResult(hwnd);
			Refresh();
		}

		public void AssignWorkplace(string workplaceId)
		{
			Trace.WriteLine($"AssignWorkplace|{workplaceId}");
			integrationService.AssignWorkplace(hwnd, integracion, prac, zam, workplaceId).CheckResult(hwnd);
			Refresh();
		}

		public void DisconnectCurrentUser()
		{
			Trace.WriteLine($"DisconnectCurrentUser");
			// Disconnecting the user is done by setting the API code to null.
			integrationService.SetUserApicode(hwnd, integracion, prac, zam, null).CheckResult(hwnd);
			Refresh();
		}

		public void DisconnectCurrentWorkplace()
		{
			Trace.WriteLine($"DisconnectCurrentWorkplace");
			// A null workplace id detaches the current workplace.
			integrationService.AssignWorkplace(hwnd, integracion, prac, zam, null).CheckResult(hwnd);
			Refresh();
		}

		public void Dispose()
		{
			// Both the timer and the workplace detail model are initialised in Init, so Dispose
			// depends on Init having run.
			dispatcherTimer.IsEnabled = false;
			workplaceDetailControlModel.Dispose();
		}

        /// <summary>
        /// Builds a scrollable flow document with a bold heading and three label/value rows showing
        /// the workplace id (prac), the user id (zam) and the program type (aisType).
        /// </summary>
        public object GenerateAssignWorkplaceToolTip()
        {
            FlowDocumentScrollViewer viewer = new FlowDocumentScrollViewer { VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto };
            var params_ = new Tuple<string, string>[]
            {
                Tuple.Create("Id pracoviště:", prac),
                Tuple.Create("Id uživatele:", zam),
                Tuple.Create("Typ programu:", aisType)
            };
            var document = new FlowDocument();
            var p1 = new Paragraph(new Run("Vaše aktuální přihlášení v systému:")) { FontSize = 16, FontWeight = FontWeights.Bold };
            document.Blocks.Add(p1);
            foreach(var param in params_)
            {
                var paragraph = new Paragraph();
                paragraph.Inlines.Add(new Run(param.Item1));
                paragraph.Inlines.Add(new Run("  "));
                paragraph.Inlines.Add(new Run(param.Item2) { FontWeight = FontWeights.Bold });
                document.Blocks.Add(paragraph);
            }
            viewer.Document = document;
            return viewer;
        }

        public GetPatientsImportStatusOutputWrapper GetPatientsImportStatus(string importRequestId)
		{
			return integrationService.GetPatientsImportStatus(hwnd, integracion, prac, zam, importRequestId);
		}

		public void Init(Dispatcher dispatcher)
		{
			this.dispatcher = dispatcher;
			errorControlModel.Init(dispatcher);
			workplaceDetailControlModel.Init(dispatcher);
			// The timer ticks every second at ApplicationIdle priority on the window's dispatcher.
			// It stays disabled until Refresh enables it.
			dispatcherTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.ApplicationIdle, TimerCallback, dispatcher);
			Refresh();
		}
		
		/// <summary>
		/// Each call starts its own asynchronous status request, so overlapping calls add several
		/// pending entries. Only RefreshButtonPressed passes clearCache as true.
		/// FirePropertyChanged runs right away so the controls disable and the progress bar appears
		/// before any result arrives.
		/// </summary>
		public void Refresh(bool clearCache = false)
		{
			// The operation is registered under the same lock the callback takes to remove it, so
			// a fast callback waits until it has been added.
			lock (pendingOperations)
			{
				var callbackResult = enrollUserAndWorkspaceCallback.BeginInvoke(hwnd, integracion, prac, zam, userJson, clearCache, RefreshCallback, null);
				dispatcherTimer.IsEnabled = true;
				pendingOperations.TryAdd(callbackResult, DateTime.Now);
			}
			FirePropertyChanged();
		}

		public void RemoveUser(string tokenHash, string selectedZam)
		{
			Trace.WriteLine($"RemoveUser|{tokenHash}|{selectedZam}");
			integrationService.RemoveUser(hwnd, integracion, prac, zam, tokenHash, selectedZam).CheckResult(hwnd);
			Refresh();
		}

        public void Save()
		{
			var doc = serverStatus.Json.ToString();
			// Writes the status JSON to doctor.json in the temp folder. A null serverStatus makes
			// this throw, so a status must already be loaded.
			File.WriteAllText(Path.Combine(Path.GetTempPath(), "doctor.json"), doc);
			// Creates the MSXML 6 DOM document through its COM ProgID. Helper.JsonToMsxml fills it
			// with "integration" passed as the name, and the late-bound save call writes
			// doctor.xml beside the JSON.
			var type = Type.GetTypeFromProgID("MSXML2.DOMDocument.6.0");
			var xmlDoc = Activator.CreateInstance(type) as IStream;
			Helper.JsonToMsxml(doc, "integration", xmlDoc);
			type.InvokeMember("save", System.Reflection.BindingFlags.InvokeMethod, null, xmlDoc, new object[]
				{Path.Combine(Path.GetTempPath(), "doctor.xml")});
		}

        public void SendUserInvitation(int hwnd, string salutationBefore,string firstName, string lastName, string salutationAfter, string email, string invitedZam)
        {
            Trace.WriteLine($"SendUserInvitation|{salutationBefore}|{firstName}|{lastName}|{salutationAfter}|{email}");
            integrationService.SendUserInvitation(hwnd, integracion, prac, zam, salutationBefore, firstName, lastName, salutationAfter, email, invitedZam).CheckResult(hwnd);
			Refresh();
        }

		/// <summary>
		/// This is the only action that does not refresh afterwards.
		/// </summary>
		public void SetAutoUpdate(bool value)
		{
			Trace.WriteLine($"SetAutoUpdate");
			integrationService.SetAutoUpdate(hwnd, integracion, prac, zam, value).CheckResult(hwnd);
		}

		public void SetUserApicode(string apiCode)
		{
			Trace.WriteLine($"SetApiCode");
			integrationService.SetUserApicode(hwnd, integracion, prac, zam, apiCode).CheckResult(hwnd);
			Refresh();
		}

                public void SynchronizePatientList(bool sendEmailInvitation, bool onlySelectedPatients, string importRequestId)
                {
			Trace.WriteLine($"SynchronizePatientList|{sendEmailInvitation}|{onlySelectedPatients}|{importRequestId}");
                        // Choosing only selected patients maps to the range "meddi", and otherwise
                        // an empty range is sent. No user JSON is passed.
                        integrationService.ImportPatients(hwnd, integracion, prac, zam, sendEmailInvitation, onlySelectedPatients ? "meddi" : "", importRequestId, null).CheckResult(hwnd);
                        Refresh();
                }

		public void UpgradePostgres()
		{
			Trace.WriteLine($"+UpgradePostgres");
			// Failures are traced and swallowed, so a failed upgrade gives the caller no signal.
			try
			{
				var xmlDocument = integrationService.UpgradePostgres();
				if (xmlDocument != null)
				{
                    Trace.WriteLine(xmlDocument.OuterXml);
                }
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}

            Trace.WriteLine($"-UpgradePostgres");
		}

        public XmlDocument UpgradePostgresStatus()
        {
            Trace.WriteLine($"+UpgradePostgresStatus");
            XmlDocument xmlDocument = null;
            try
            {
                xmlDocument = integrationService.UpgradePostgresStatus();
                // The status is refreshed only once ErrorControlModel reports the upgrade
                // finished. The method returns null when the service call threw.
                if (ErrorControlModel.IsUpgradeFinised(xmlDocument))
                {
                    Refresh();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }

            Trace.WriteLine($"-UpgradePostgresStatus|{xmlDocument?.OuterXml}");

			return xmlDocument;
        }

        internal void RefreshButtonPressed()
        {
            Refresh(true);
        }

        internal void ShowNavod()
        {
            Helper.OpenUrl(integrationSystem.DocumentationUrl);
        }

		private void FirePropertyChanged()
		{
			if (PropertyChanged != null)
			{
				// These five names cover everything that depends on pendingOperations or
				// serverStatus in this class.
				foreach (var f in new[] {"ProgressBarValue", "ProgressBarVisibility", "ControlsEnabled",
					"ApiKeyButtonVisibility", "ApiKeyButtonContent"})
				{
					PropertyChanged(this, new PropertyChangedEventArgs(f));
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread when the asynchronous service call completes. EndInvoke
		/// rethrows any exception from the call.
		/// </summary>
		private void RefreshCallback(IAsyncResult ar)
		{
			try
			{
				EnrollUserAndWorkspaceOutputWrapper status;
				try
				{
					status = enrollUserAndWorkspaceCallback.EndInvoke(ar);
				}
				finally
				{
					// The finally block removes the operation even when the call failed, so the
					// controls do not stay disabled. Taking the lock ensures Refresh has finished
					// adding the entry first.
					lock (pendingOperations)
					{
						pendingOperations.TryRemove(ar, out _);
					}
				}
				// Child models and bindings belong to the UI thread, so the result is applied
				// there. The timer is switched off in the same step.
				dispatcher.InvokeAsync(() =>
				{
					UpdateStatus(status);
					FirePropertyChanged();
					dispatcherTimer.IsEnabled = false;
				});
			}
			catch (Exception e)
			{
				// A failed call is traced and shown through the error model. serverStatus is left
				// unchanged.
				Trace.WriteLine(e.ToString());
				errorControlModel.ReportException(e);
			}
		}

		private void TimerCallback(object sender, EventArgs e)
		{
			FirePropertyChanged();
		}

		private void UpdateStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
		{
			// A missing status or one that carries an exception clears serverStatus without
			// notifying the children, so they keep showing their previous data.
			if (serverStatus == null || serverStatus.Exception != null)
			{
				this.serverStatus = null;
				return;
			}

			this.serverStatus = serverStatus;
			apiCodeUserEnterControlModel.UpdateServerStatus(serverStatus);
			userDetailControlModel.UpdateServerStatus(serverStatus);
			userInvitationDetailControlModel.UpdateServerStatus(serverStatus);
			workplaceDetailControlModel.UpdateServerStatus(serverStatus);
			assignWorkplaceControlModel.UpdateServerStatus(serverStatus);
			assignWorkspaceNeededControlModel.UpdateServerStatus(serverStatus);
			errorControlModel.UpdateServerStatus(serverStatus);
			licenceViolationControlModel.UpdateServerStatus(serverStatus);
		}

                /// <summary>
                /// Mirrors the signature of IIntegrationService.EnrollUserAndWorkspace so that the
                /// method can be run through BeginInvoke and EndInvoke.
                /// </summary>
                private delegate EnrollUserAndWorkspaceOutputWrapper EnrollUserAndWorkspaceCallback(int hwnd, string integracion, string prac, string zam, JObject userJson, bool clearCache);

		public interface IIntegrationService
        {
			BaseWrapper ActivateDemo(int hwnd, string integracion, string prac, string zam);

			EnrollUserAndWorkspaceOutputWrapper AssignWorkplace(int hwnd, string integracion, string prac, string zam, string workplaceId);

                        EnrollUserAndWorkspaceOutputWrapper EnrollUserAndWorkspace(int hwnd, string integracion, string prac, string zam, JObject userJson, bool clearCache);

                        GetPatientsImportStatusOutputWrapper GetPatientsImportStatus(int hwnd, string integracion, string prac,
                                string zam, string importRequestId);

                        ImportPatientsOutputWrapper ImportPatients(int hwnd, string integracion, string prac, string zam,
                                bool sendEmailInvitation, string patientRange, string importRequestId,
                                Newtonsoft.Json.Linq.JObject userJson);

			EnrollUserAndWorkspaceOutputWrapper RemoveUser(int hwnd, string integracion, string prac, string zam, string tokenHash, string selectedHash);

			EnrollUserAndWorkspaceOutputWrapper SendUserInvitation(int hwnd, string integracion, string prac, string zam, string salutationBefore, string firstName, string lastName, string salutationAfter, string email, string invitedZam);

			BaseWrapper SetAutoUpdate(int hwnd, string integracion, string prac, string zam, bool value);

			EnrollUserAndWorkspaceOutputWrapper SetUserApicode(int hwnd, string integracion, string prac, string zam, string apiCode);

                        System.Xml.XmlDocument UpgradePostgres();

	        System.Xml.XmlDocument UpgradePostgresStatus();
                }
	}
}
