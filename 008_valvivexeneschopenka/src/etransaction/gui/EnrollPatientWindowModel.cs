/*
 * Coordinates enrolling one patient in an external integration system and feeds the result to five
 * child control models, for which it also acts as parent. The integration code, prac, zam and pac
 * values fixed at construction go with every service call. After each action, Refresh decides
 * whether the patient counts as imported, asks the server for enrollment status only in that case,
 * and pushes the result, or null, to all children through UpdateStatus. Init must run first, since
 * it stores the dispatcher, initialises two children and performs the first refresh.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.eneschopenka.UI;
using valvivex.etransaction.Integration;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Xml;
using MessageBox = System.Windows.Forms.MessageBox;

namespace valvivex.eneschopenka.etransaction.gui
{
	public class EnrollPatientWindowModel : IDisposable, IModel, INotifyPropertyChanged, IIntegrationSystemAware, ConflictPatientControlModel.IConflictPatientControlModelParent, PatientDetailControlModel.IPatientDetailControlModelParent, LicenceViolationControlModel.ILicenceViolationControlModelParent, ErrorControlModel.IErrorControlModelParent, PatientImportConfirmationControlModel.IPatientImportConfirmationControlModelParent
	{
		#region Constructors

		/// <summary>
		/// hwnd is the window handle as an int; it is passed to service calls and CheckResult and
		/// is turned back into an owner window for message boxes.
		/// </summary>
		public EnrollPatientWindowModel(IIntegrationService integrationService, int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson, string aisType)
		{
			this.integrationService = integrationService;
			this.hwnd = hwnd;
			this.integracion = integracion;
			// Resolved once here, so SystemName and IntegrationSystemCode always describe the
			// system passed at construction.
			this.integrationSystem = IntegrationSystemInfo.Resolve(integracion);
			this.prac = prac;
			this.zam = zam;
			this.pac = pac;
			this.conflictPatientControlModel = new ConflictPatientControlModel(this);
			this.patientDetailControlModel = new PatientDetailControlModel(this);
			this.errorControlModel = new ErrorControlModel(this);
			this.licenceViolationControlModel = new LicenceViolationControlModel(this, aisType);
			this.patientImportConfirmationControlModel = new PatientImportConfirmationControlModel(this);
			this.patientJson = patientJson;
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Fields

		private readonly ConflictPatientControlModel conflictPatientControlModel;

		private readonly ErrorControlModel errorControlModel;

		private readonly int hwnd;

		private readonly string integracion;

		private readonly IIntegrationService integrationService;

		private readonly IntegrationSystemInfo integrationSystem;

		private readonly LicenceViolationControlModel licenceViolationControlModel;

		private readonly string pac;

		private readonly PatientDetailControlModel patientDetailControlModel;

		private readonly PatientImportConfirmationControlModel patientImportConfirmationControlModel;

		private readonly JObject patientJson;

		private readonly string prac;

		private readonly string zam;

		private Dispatcher dispatcher;

		private EnrollPatientOutputWrapper serverStatus;

		/// <summary>
		/// Three states: null means not yet known and lets Refresh look it up; true makes Refresh
		/// call EnrollPatient; false makes Refresh skip the server, so the children get a null
		/// status.
		/// </summary>
		private bool? wasPatientImportAllowed;
		#endregion

		#region Properties

		public ConflictPatientControlModel ConflictPatientModel { get { return this.conflictPatientControlModel; } }

		/// <summary>
		/// Exposes the JSON of the last successful enrollment status, or null when there is none or
		/// the last refresh dropped it.
		/// </summary>
		public JObject Doc { get { return this.serverStatus != null ? this.serverStatus.Json : null; } }

		public ErrorControlModel ErrorModel { get { return this.errorControlModel; } }

		public string IntegrationSystemCode { get { return integrationSystem.IntegrationSystemCode; } }

		public LicenceViolationControlModel LicenceViolationModel { get { return this.licenceViolationControlModel; } }

		public PatientDetailControlModel PatientDetailModel { get { return this.patientDetailControlModel; } }

		public PatientImportConfirmationControlModel PatientImportConfirmationModel { get { return this.patientImportConfirmationControlModel; } }

		public string SystemName { get { return integrationSystem.SystemName; } }

		public bool? WasPatientImportAllowed
		{
			get { return this.wasPatientImportAllowed; }
		}
		#endregion

		#region Operations

		public void ActivateDemo()
		{
			this.integrationService.ActivateDemo(this.hwnd, this.integracion, this.prac, this.zam).CheckResult(this.hwnd);
			this.Refresh();
		}

		public void AllowPatientImport()
		{
			// Setting true before Refresh forces an EnrollPatient call without checking the cache
			// or GetPatient.
			this.wasPatientImportAllowed = true;
			this.Refresh();
		}

		public AssignPatientOutputWrapper AssignPatient(int hwnd, string id)
		{
			// The result is checked first, the view is refreshed next, and the wrapper is then
			// returned to the calling child model.
			var status = this.integrationService.AssignPatient(hwnd, this.integracion, this.prac, this.zam, this.pac, id);
			status.CheckResult(hwnd);

			this.Refresh();

			return status;
		}

		public EnrollPatientOutputWrapper CreatePatient(int hwnd)
		{
			var status = this.integrationService.CreatePatient(hwnd, this.integracion, this.prac, this.zam, this.pac, this.patientJson);
			status.CheckResult(hwnd);

			this.Refresh();

			return status;
		}

		public bool DeletePatient(int hwnd)
		{
			bool result = this.integrationService.DeletePatient(hwnd, this.integracion, this.prac, this.zam, this.pac).CheckResult(hwnd);
			// Setting false after deletion keeps Refresh from enrolling the patient again, so the
			// children receive a null status.
			this.wasPatientImportAllowed = false;
			this.Refresh();

			return result;
		}

		public void DisconnectCurrentPatient()
		{
			// Passing null as the id to AssignPatient is how the current patient's link is
			// removed; the state then drops to false for the same reason as in DeletePatient.
			this.integrationService.AssignPatient(hwnd, this.integracion, this.prac, this.zam, this.pac, null).CheckResult(hwnd);
			this.wasPatientImportAllowed = false;
			this.Refresh();
		}

		public void Dispose()
		{
		}

		public void Init(System.Windows.Threading.Dispatcher dispatcher)
		{
			this.dispatcher = dispatcher;
			this.errorControlModel.Init(dispatcher);
			this.conflictPatientControlModel.Init(dispatcher);
			this.Refresh();
		}

		public void InvitePatient(int hwnd)
		{
			// The success message appears only when CheckResult returns true, and Refresh runs
			// either way.
			if (this.integrationService.InvitePatient(hwnd, this.integracion, this.prac, this.zam, this.pac, this.patientJson).CheckResult(hwnd))
			{
				MessageBox.Show(UIHelper.WindowFromHandle(new IntPtr(hwnd)), "Odeslání pozvánky proběhlo v pořádku.");
			}
			this.Refresh();
		}

		public void PerformRefresh()
		{
			// Resets only false to null, so a manual refresh looks the import state up again; a
			// true state is kept and only re-enrolls.
			if (this.wasPatientImportAllowed.HasValue && this.wasPatientImportAllowed.Value == false)
			{
				wasPatientImportAllowed=null;
			}
			this.Refresh();

		}

		public void RemoveUser(string tokenHash, string selectedZam)
		{
			// Goes straight to the service, using the given zam as selectedZam; the returned
			// wrapper is not used here and no refresh follows.
			this.integrationService.RemoveUser(hwnd, this.integracion, this.prac, this.zam, tokenHash, selectedZam);
		}

		public BaseWrapper UndeletePatientButtonClick(int hwnd, string id)
		{
			var status = this.integrationService.UndeletePatient(hwnd, this.integracion, this.prac, this.zam, this.pac, id);
			status.CheckResult(hwnd);

			this.Refresh();

			return status;
		}

		public void UpdatePatient(int hwnd)
		{
			this.integrationService.UpdatePatient(hwnd, this.integracion, this.prac, this.zam, this.pac, this.patientJson).CheckResult(hwnd);

			this.Refresh();
		}

		public void UpgradePostgres()
		{
			this.integrationService.UpgradePostgres();
		}

		public XmlDocument UpgradePostgresStatus()
		{
			var result = this.integrationService.UpgradePostgresStatus();

			// Refreshes only once ErrorControlModel reports the upgrade as finished, so polling
			// this during an upgrade does not reload the patient each time.
			if (ErrorControlModel.IsUpgradeFinised(result))
			{
				this.Refresh();
			}

			return result;
		}

		private bool IsImportedPatient(string status)
		{
			// Only the exact, case-sensitive status "joined" counts as imported.
			return "joined".Equals(status);
		}

		private void Refresh()
		{
			EnrollPatientOutputWrapper serverStatus = null;

			// Consults the cache only when the service happens to implement
			// IIntegrationServiceCache; a cached status other than "joined" leaves the state null,
			// so GetPatient is still asked.
			if (this.wasPatientImportAllowed==null)
			{
				var cachedService = this.integrationService as IIntegrationServiceCache;
				if (cachedService != null && cachedService.TryGetPatientStatus(this.prac, this.pac, out var patientStatus))
				{
					if (IsImportedPatient(patientStatus))
					{
						this.wasPatientImportAllowed = true;
					}
				}
			}

			if ( this.wasPatientImportAllowed == null)
			{
				// A null result leaves the state null, so no enrollment happens now and the next
				// Refresh tries again.
				var patientResult = this.integrationService.GetPatient(this.hwnd, this.integracion, this.prac, this.zam, this.pac, this.patientJson);
				if (patientResult != null)
				{
					this.wasPatientImportAllowed = this.IsImportedPatient(patientResult.Status);
				}
			}


			if ((this.wasPatientImportAllowed.HasValue) && (this.wasPatientImportAllowed.Value))
			{
				serverStatus = this.integrationService.EnrollPatient(this.hwnd, this.integracion, this.prac, this.zam, this.pac, this.patientJson);
				// A wrapper carrying an Exception is treated like no answer, so the children get
				// null instead of a failed status.
				if (serverStatus == null || serverStatus.Exception != null)
				{
					serverStatus = null;
				}
			}

			this.UpdateStatus(serverStatus);
		}

		private void UpdateStatus(EnrollPatientOutputWrapper serverStatus)
		{
			this.serverStatus = serverStatus;

			// Every child receives the same status object, including null, so none of them keeps
			// showing data from an earlier refresh.
			this.conflictPatientControlModel.UpdateServerStatus(serverStatus);
			this.patientDetailControlModel.UpdateServerStatus(serverStatus);
			this.errorControlModel.UpdateServerStatus(serverStatus);
			this.licenceViolationControlModel.UpdateServerStatus(serverStatus);
			this.patientImportConfirmationControlModel.UpdateServerStatus(serverStatus);
		}
		#endregion

		#region Implementstion of IIntegrationService

		public interface IIntegrationService
		{
			BaseWrapper ActivateDemo(int hwnd, string integracion, string prac, string zam);

			AssignPatientOutputWrapper AssignPatient(int hwnd, string integracion, string prac, string zam, string pac, string id);

			EnrollPatientOutputWrapper CreatePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

			BaseWrapper DeletePatient(int hwnd, string integracion, string prac, string zam, string pac);

			EnrollPatientOutputWrapper EnrollPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

			GetPatientOutputWrapper GetPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

			BaseWrapper InvitePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

			EnrollUserAndWorkspaceOutputWrapper RemoveUser(int hwnd, string integracion, string prac, string zam, string tokenHash, string selectedZam);

			BaseWrapper UndeletePatient(int hwnd, string integracion, string prac, string zam, string pac, string id);

			EnrollPatientOutputWrapper UpdatePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

			XmlDocument UpgradePostgres();

			XmlDocument UpgradePostgresStatus();

			UploadFileOutputWrapper UploadFile(int hwnd, string integracion, string prac, string zam, string pac, string fileName, string uploadFileContent);
		}

		/// <summary>
		/// Optional extension of the service, detected at run time in Refresh, that can answer the
		/// import status from a cache keyed by prac and pac.
		/// </summary>
		public interface IIntegrationServiceCache
		{
			bool TryGetPatientStatus(string prac, string pac, out string status);
		}

		#endregion
	}
}
