/*
 * Turns each integration operation into a JSON request, sends it and wraps the reply in a typed
 * wrapper. Most methods fill a per-operation input builder with Prac and Zam plus their own
 * fields. They pass the JSON to one shared invoker along with the window handle, the integracion
 * value and a fixed lower-case operation name. Four lookups also have Async forms, which run the
 * synchronous method through a delegate and store the wrapper in a shared concurrent dictionary
 * under a key built from their arguments. Those forms emit only the key, which the caller later
 * passes to PopAsyncResult to take the wrapper out. The two Postgres upgrade calls use a second
 * invoker and return its XmlDocument unwrapped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using valvivex.eneschopenka.etransaction.Builder;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Tools;
using valvivex.lib;
using valvivex.lib.cgmserver;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// The class implements four IIntegrationService interfaces declared inside other types, so a
    /// single instance can be passed wherever any of them is expected.
    /// </summary>
    public class IntegrationService : valvivex.eneschopenka.etransaction.gui.EnrollUserAndWorkspaceWindowModel.IIntegrationService, valvivex.eneschopenka.etransaction.gui.InviteUserWindowModel.IIntegrationService, valvivex.eneschopenka.etransaction.gui.EnrollPatientWindowModel.IIntegrationService, valvivex.etransaction.MEDEVIO.MedevioHttpServer.IIntegrationService
    {
        /// <summary>
        /// Used by every request-sending method except the two Postgres upgrade calls; each call
        /// passes the handle, the integracion value, the operation name and the built JSON body.
        /// </summary>
        private readonly IntegrationServiceInvoker integrationServiceInvoker;
        /// <summary>
        /// Takes no integracion value; UpgradePostgres and UpgradePostgresStatus pass handle 0,
        /// their method name and an empty JSON object, and return its result unchanged.
        /// </summary>
        private readonly PgUpgradeServiceInvoker pgUpgradeServiceInvoker;
        /// <summary>
        /// The four delegate fields keep one delegate per async operation, because a delegate's
        /// EndInvoke must receive an IAsyncResult produced by BeginInvoke on that same delegate
        /// instance.
        /// </summary>
        private readonly GetPatientCaller getPatientCaller;
        private readonly GetPatientMapCaller getPatientMapCaller;
        private readonly GetPatientRmapCaller getPatientRmapCaller;
        private readonly GetDoctorCaller getDoctorCaller;

        /// <summary>
        /// Holds finished async results until PopAsyncResult takes them out, and only
        /// PopAsyncResult removes entries. A later result stored under the same key replaces one
        /// that was not yet popped. It is concurrent because results are written by whichever
        /// thread delivers the async completion, which need not be the caller's thread.
        /// </summary>
        private ConcurrentDictionary<string, BaseWrapper> responses = new ConcurrentDictionary<string, BaseWrapper>();

        /// <summary>
        /// Looked up with OrdinalIgnoreCase, so "RequestedRange" or "REQUESTEDRANGE" in the user
        /// JSON match as well.
        /// </summary>
        private const string REQUESTEDRANGE_NAME = "requestedrange";

        public IntegrationService(IValvivexContainer container, ICgmserverInvokerCore2 core)
        {
            // Method-group conversions bind each delegate to this instance's synchronous method;
            // the Begin/End adapters below depend on these being set before any async call.
            this.getPatientCaller = GetPatient;
            this.getPatientMapCaller = GetPatientMap;
            this.getPatientRmapCaller = GetPatientRmap;
            this.getDoctorCaller = GetDoctor;

            this.integrationServiceInvoker = new IntegrationServiceInvoker(container, core);
            this.pgUpgradeServiceInvoker = new PgUpgradeServiceInvoker(container, core);
        }

        /// <summary>
        /// Sends only Prac and Zam, and the reply goes into a plain BaseWrapper rather than an
        /// operation-specific wrapper.
        /// </summary>
        public BaseWrapper ActivateDemo(int hwnd, string integracion, string prac, string zam)
        {
            JObject json = new ActivateDemoInputBuilder()
            {
                Prac = prac,
                Zam = zam
            }.BuildJson();

            return new BaseWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "activatedemo", json));
        }

        public AssignPatientOutputWrapper AssignPatient(int hwnd, string integracion, string prac, string zam, string pac, string id)
        {
            JObject json = new AssignPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                Id = id
            }.BuildJson();

            // The invoker's raw result is handed straight to the wrapper constructor with no
            // checks here, the pattern most synchronous operations below follow.
            return new AssignPatientOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "assignpatient", json));
        }

        /// <summary>
        /// Returns the same wrapper type as EnrollUserAndWorkspace, RemoveUser, SendUserInvitation
        /// and SetUserApicode, so callers handle all of those replies through one type.
        /// </summary>
        public EnrollUserAndWorkspaceOutputWrapper AssignWorkplace(int hwnd, string integracion, string prac, string zam, string workplaceId)
        {
            JObject json = new AssignWorkplaceInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                WorkplaceId = workplaceId
            }.BuildJson();

            return new EnrollUserAndWorkspaceOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "assignworkplace", json));
        }

        /// <summary>
        /// Uses the same builder and fields as EnrollPatient and UpdatePatient; only the operation
        /// name "createpatient" sets the request apart.
        /// </summary>
        public EnrollPatientOutputWrapper CreatePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                PatientJson = patientJson
            }.BuildJson();

            return new EnrollPatientOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "createpatient", json));
        }

        public DeleteEreceptOutputWrapper DeleteErecept(int hwnd, string integracion, string prac, string zam, string pac, string ereceptId)
        {
            JObject json = new DeleteEreceptInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                EreceptId = ereceptId
            }.BuildJson();

            return new DeleteEreceptOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "deleteerecept", json));
        }

        public BaseWrapper DeletePatient(int hwnd, string integracion, string prac, string zam, string pac)
        {
            // Reuses EnrollPatientInputBuilder with PatientJson left unset, so the body is built
            // from Prac, Zam and Pac alone.
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac
            }.BuildJson();

            return new BaseWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "deletepatient", json));
        }

        public DetailCaseOutputWrapper DetailCase(int hwnd, string integracion, string prac, string zam, string caseId)
        {
            // Built with FinishCaseInputBuilder, so this request carries the same fields as
            // FinishCase and differs only in operation name and wrapper type.
            JObject json = new FinishCaseInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                CaseId = caseId
            }.BuildJson();

            return new DetailCaseOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "detailcase", json));
        }

        public EnrollPatientOutputWrapper EnrollPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                PatientJson = patientJson,
            }.BuildJson();

            return new EnrollPatientOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "enrollpatient", json));
        }

        public EnrollUserAndWorkspaceOutputWrapper EnrollUserAndWorkspace(int hwnd, string integracion, string prac, string zam, JObject userJson, bool clearCache)
        {
            string requestedRange;
            JObject usersJson;
            // The requested range is split out of userJson and sent as its own builder field, and
            // the remaining properties go in UsersJson. UsersJson is null when userJson was null
            // or held nothing else. The caller's userJson is left untouched because the split
            // works on a deep copy.
            ExtractRequestedRange(userJson, out requestedRange, out usersJson);
            JObject json = new EnrollUserAndWorkspaceInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                RequestedRange = requestedRange,
                UsersJson = usersJson,
                ClearCache = clearCache
            }.BuildJson();
            return new EnrollUserAndWorkspaceOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "enrolluserandworkspace", json));
        }

        public FinishCaseOutputWrapper FinishCase(int hwnd, string integracion, string prac, string zam, string caseId)
        {
            JObject json = new FinishCaseInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                CaseId = caseId
            }.BuildJson();

            return new FinishCaseOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "finishcase", json));
        }

        /// <summary>
        /// Splits userJson exactly as EnrollUserAndWorkspace does. This is also the method behind
        /// getDoctorCaller, so GetDoctorAsync runs this same code through the delegate.
        /// </summary>
        public GetDoctorOutputWrapper GetDoctor(int hwnd, string integracion, string prac, string zam, JObject userJson)
        {
            string requestedRange;
            JObject usersJson;
            ExtractRequestedRange(userJson, out requestedRange, out usersJson);
            JObject json = new GetDoctorInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                RequestedRange = requestedRange,
                UsersJson = usersJson
            }.BuildJson();

            return new GetDoctorOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "getdoctor", json));
        }

        /// <summary>
        /// Its signature matches GetDoctor so the method group converts; the delegate type supplies
        /// BeginInvoke with these five parameters plus a callback and state, and EndInvoke
        /// returning the wrapper.
        /// </summary>
        private delegate GetDoctorOutputWrapper GetDoctorCaller(int hwnd, string integracion, string prac, string zam, JObject userJson);

        private static string BuildKeyGetDoctor(string prac, string zam)
        {
            // The key leaves out hwnd, integracion and userJson. Prac "P1" and Zam "Z2" give
            // "getdoctor_P1_Z2", so two calls with those values but different userJson share one
            // dictionary slot.
            return string.Format("getdoctor_{0}_{1}", prac, zam);
        }

        /// <summary>
        /// These Begin/End adapters have the shape FromAsyncPattern expects: the inputs followed by
        /// callback and state for begin, and the IAsyncResult alone for end.
        /// </summary>
        private IAsyncResult BeginGetDoctor(int hwnd, string integracion, string prac, string zam, JObject userJson, AsyncCallback callback, object state)
        {
            return getDoctorCaller.BeginInvoke(hwnd, integracion, prac, zam, userJson, callback, state);
        }

        private GetDoctorOutputWrapper EndGetDoctor(IAsyncResult asyncResult)
        {
            return getDoctorCaller.EndInvoke(asyncResult);
        }


        public IObservable<string> GetDoctorAsync(int hwnd, string integracion, string prac, string zam, JObject userJson)
        {
            // Calling the function FromAsyncPattern returns starts the delegate call at once. The
            // Do that stores the wrapper runs only when the returned observable is subscribed, and
            // again for each subscription, so a result appears in responses only after a
            // subscriber receives it. The Select then replaces the wrapper with its key, and a
            // trace line is written. An exception from GetDoctor is rethrown by EndInvoke and
            // reaches subscribers as OnError, so nothing is stored.
            return Observable.FromAsyncPattern<int, string, string, string, JObject, GetDoctorOutputWrapper>(BeginGetDoctor, EndGetDoctor)(hwnd, integracion, prac, zam, userJson)
                .Do(r => responses[BuildKeyGetDoctor(prac, zam)] = r)
                .Select(dummy => BuildKeyGetDoctor(prac, zam))
                .Do(s => { Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetDoctorAsync|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString(@"o"), s)); });
        }

        public GetPatientOutputWrapper GetPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                PatientJson = patientJson
            }.BuildJson();

            return new GetPatientOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "getpatient", json));
        }

        private delegate GetPatientOutputWrapper GetPatientCaller(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

        private static string BuildKeyGetPatient(string prac, string zam, string pac)
        {
            // Pac is part of this key, unlike the other keys: "P1", "Z2", "123" gives
            // "getpatient_P1_Z2_123". Different patients under the same Prac and Zam therefore get
            // separate entries, while patientJson does not affect the key.
            return string.Format("getpatient_{0}_{1}_{2}", prac, zam, pac);
        }

        private IAsyncResult BeginGetPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson, AsyncCallback callback, object state)
        {
            return getPatientCaller.BeginInvoke(hwnd, integracion, prac, zam, pac, patientJson, callback, state);
        }

        private GetPatientOutputWrapper EndGetPatient(IAsyncResult asyncResult)
        {
            return getPatientCaller.EndInvoke(asyncResult);
        }

        public IObservable<string> GetPatientAsync(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            // Same pipeline as GetDoctorAsync: the wrapper is stored under the patient key on
            // subscription, and only the key is emitted and traced.
            return Observable.FromAsyncPattern<int, string, string, string, string, JObject, GetPatientOutputWrapper>(BeginGetPatient, EndGetPatient)(hwnd, integracion, prac, zam, pac, patientJson)
                .Do(r => responses[BuildKeyGetPatient(prac, zam, pac)] = r)
                .Select(dummy => BuildKeyGetPatient(prac, zam, pac))
                .Do(s => { Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetPatientAsync|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString(@"o"), s)); });
        }

        public GetPatientMapOutputWrapper GetPatientMap(int hwnd, string integracion, string prac, string zam, string[] pacs)
        {
            JObject json = new GetPatientMapInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pacs = pacs
            }.BuildJson();

            return new GetPatientMapOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "getpatientmap", json));
        }

        private delegate GetPatientMapOutputWrapper GetPatientMapCaller(int hwnd, string integracion, string prac, string zam, string[] pacs);

        private static string BuildKeyGetPatientMap(string prac, string zam)
        {
            // The pacs array is not in the key, so every call for "P1" and "Z2" maps to
            // "getpatientmap_P1_Z2" whatever patients it asked about, and the later stored result
            // replaces an unpopped earlier one.
            return string.Format("getpatientmap_{0}_{1}", prac, zam);
        }

        private IAsyncResult BeginGetPatientMap(int hwnd, string integracion, string prac, string zam, string[] pacs, AsyncCallback callback, object state)
        {
            return getPatientMapCaller.BeginInvoke(hwnd, integracion, prac, zam, pacs, callback, state);
        }

        private GetPatientMapOutputWrapper EndGetPatientMap(IAsyncResult asyncResult)
        {
            return getPatientMapCaller.EndInvoke(asyncResult);
        }

        public IObservable<string> GetPatientMapAsync(int hwnd, string integracion, string prac, string zam, string[] pacs)
        {
            // Follows the GetDoctorAsync pattern: the map wrapper is stored under the Prac/Zam key
            // once a subscriber receives it, and that key is what the observable yields.
            return Observable.FromAsyncPattern<int, string, string, string, string[], GetPatientMapOutputWrapper>(BeginGetPatientMap, EndGetPatientMap)(hwnd, integracion, prac, zam, pacs)
                .Do(r => responses[BuildKeyGetPatientMap(prac, zam)] = r)
                .Select(dummy => BuildKeyGetPatientMap(prac, zam))
                .Do(s => { Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetPatientMapAsync|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString(@"o"), s)); });
        }

        public GetPatientRmapOutputWrapper GetPatientRmap(int hwnd, string integracion, string prac, string zam, string[] patientIds)
        {
            // Mirrors GetPatientMap, but the builder field is PatientIds instead of Pacs and the
            // operation name is "getpatientrmap".
            JObject json = new GetPatientRmapInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                PatientIds = patientIds
            }.BuildJson();

            return new GetPatientRmapOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "getpatientrmap", json));
        }

        private delegate GetPatientRmapOutputWrapper GetPatientRmapCaller(int hwnd, string integracion, string prac, string zam, string[] patientIds);

        private static string BuildKeyGetPatientRmap(string prac, string zam)
        {
            // Built like the map key but with a different prefix, e.g. "getpatientrmap_P1_Z2", so
            // results of the two lookups never share an entry. The patientIds array is likewise
            // left out.
            return string.Format("getpatientrmap_{0}_{1}", prac, zam);
        }

        private IAsyncResult BeginGetPatientRmap(int hwnd, string integracion, string prac, string zam, string[] patientIds, AsyncCallback callback, object state)
        {
            return getPatientRmapCaller.BeginInvoke(hwnd, integracion, prac, zam, patientIds, callback, state);
        }

        private GetPatientRmapOutputWrapper EndGetPatientRmap(IAsyncResult asyncResult)
        {
            return getPatientRmapCaller.EndInvoke(asyncResult);
        }

        public IObservable<string> GetPatientRmapAsync(int hwnd, string integracion, string prac, string zam, string[] patientIds)
        {
            // Stores the wrapper under the Prac/Zam key when a subscriber receives it, then yields
            // and traces that key.
            return Observable.FromAsyncPattern<int, string, string, string, string[], GetPatientRmapOutputWrapper>(BeginGetPatientRmap, EndGetPatientRmap)(hwnd, integracion, prac, zam, patientIds)
                .Do(r => responses[BuildKeyGetPatientRmap(prac, zam)] = r)
                .Select(dummy => BuildKeyGetPatientRmap(prac, zam))
                .Do(s => { Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetPatientRmapAsync|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString(@"o"), s)); });
        }


        public GetPatientsImportStatusOutputWrapper GetPatientsImportStatus(int hwnd, string integracion, string prac, string zam, string importRequestId)
        {
            // The importRequestId argument is sent in the builder's LastImportRequestId field.
            JObject json = new GetPatientsImportStatusInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                LastImportRequestId = importRequestId
            }.BuildJson();

            return new GetPatientsImportStatusOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "getpatientsimportstatus", json));
        }

        public GetUserInvitationProposalOutputWrapper GetUserInvitationProposal(int hwnd, string integracion, string prac, string zam, string izam)
        {
            JObject json = new GetUserInvitationProposalInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Izam = izam
            }.BuildJson();

            return new GetUserInvitationProposalOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "getuserinvitationproposal", json));
        }

        public ImportPatientsOutputWrapper ImportPatients(int hwnd, string integracion, string prac, string zam, bool sendEmailInvitation, string patientRange, string importRequestId, JObject userJson)
        {
            JObject json = new ImportPatientsInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                SendEmailInvitation = sendEmailInvitation,
                PatientRange = patientRange,
                ImportRequestId = importRequestId
            }.BuildJson();

            return new ImportPatientsOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "importpatients", json));
        }

        public BaseWrapper InvitePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                PatientJson = patientJson
            }.BuildJson();

            return new BaseWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "invitepatient", json));
        }

        /// <summary>
        /// After the request, a Url that is not null, empty or whitespace is passed to
        /// Helper.OpenUrl before the wrapper is returned. With no such Url nothing is opened, but
        /// the wrapper still comes back.
        /// </summary>
        public OpenCalendarOutputWrapper OpenKalendar(int hwnd, string integracion, string prac, string zam, string pac, string datetime, string calenId, string appoinId, string activity)
        {
            JObject json = new OpenKalendarInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                Datetime = datetime,
                CalenId = calenId,
                AppoinId = appoinId,
                Activity = activity
            }.BuildJson();

            var wrapper = new OpenCalendarOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "opencalendar", json));
            if (!string.IsNullOrWhiteSpace(wrapper.Url))
            {
                Helper.OpenUrl(wrapper.Url);
            }
            return wrapper;
        }

        public BaseWrapper PopAsyncResult(string asynckey)
        {
            BaseWrapper result;
            // TryRemove reads and deletes in one atomic step, so each stored result is handed out
            // at most once. An unknown key, a key already popped, or a result not yet stored all
            // give null. The object returned is the specific wrapper the async method stored, e.g.
            // a GetDoctorOutputWrapper for a "getdoctor_" key, typed here as BaseWrapper.
            if (!responses.TryRemove(asynckey, out result))
            {
                result = null;
            }
            return result;
        }

        public EnrollUserAndWorkspaceOutputWrapper RemoveUser(int hwnd, string integracion, string prac, string zam, string tokenHash, string selectedZam)
        {
            // TokenHash and SelectedZam are sent as separate fields next to the caller's own Zam.
            JObject json = new RemoveUserInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                TokenHash = tokenHash,
                SelectedZam = selectedZam
            }.BuildJson();
            return new EnrollUserAndWorkspaceOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "removeuser", json));
        }

        public EnrollUserAndWorkspaceOutputWrapper SendUserInvitation(int hwnd, string integracion, string prac, string zam, string salutationBefore, string firstName, string lastName, string salutationAfter, string email, string invitedZam)
        {
            // The invitee's salutations, names, email and InvitedZam go to the builder as given,
            // with no checks here; null or blank values reach the builder unchanged.
            JObject json = new SendUserInvitationInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                SalutationBefore = salutationBefore,
                FirstName = firstName,
                LastName = lastName,
                SalutationAfter = salutationAfter,
                Email = email,
                InvitedZam = invitedZam
            }.BuildJson();

            return new EnrollUserAndWorkspaceOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "senduserinvitation", json));
        }

        public BaseWrapper SetAutoUpdate(int hwnd, string integracion, string prac, string zam, bool value)
        {
            // The flag is sent in the builder's Value field.
            JObject json = new SetAutoUpdateInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Value = value
            }.BuildJson();

            return new BaseWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "setautoupdate", json));
        }

        public EnrollUserAndWorkspaceOutputWrapper SetUserApicode(int hwnd, string integracion, string prac, string zam, string apiCode)
        {
            JObject json = new SetUserApicodeInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                ApiCode = apiCode
            }.BuildJson();

            return new EnrollUserAndWorkspaceOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "setuserapicode", json));
        }

        public BaseWrapper SyncDiffPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientFields)
        {
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac
            }.BuildJson();
            // The patient fields are attached after BuildJson under the "patient" property,
            // replacing any value the builder may have written there.
            json["patient"] = patientFields;

            return new BaseWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "syncdiffpatient", json));
        }

        public BaseWrapper UndeletePatient(int hwnd, string integracion, string prac, string zam, string pac, string id)
        {
            JObject json = new UndeletePatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                Id = id
            }.BuildJson();

            return new BaseWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "undeletepatient", json));
        }

        public EnrollPatientOutputWrapper UpdatePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            JObject json = new EnrollPatientInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                PatientJson = patientJson
            }.BuildJson();

            return new EnrollPatientOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "updatepatient", json));
        }

        public System.Xml.XmlDocument UpgradePostgres()
        {

            var obj = new JObject().ToString();

            // Returns the invoker's XmlDocument directly; there is no window handle, so 0 is
            // passed.
            var wrapper =
                pgUpgradeServiceInvoker.Invoke(0,
                    "UpgradePostgres",
                    new JObject());
            return wrapper;
        }


        public System.Xml.XmlDocument UpgradePostgresStatus()
        {

            var obj = new JObject().ToString();

            // Same call shape as UpgradePostgres, differing only in the method name
            // "UpgradePostgresStatus".
            var wrapper =
                pgUpgradeServiceInvoker.Invoke(0,
                    "UpgradePostgresStatus",
                    new JObject());
            return wrapper;
        }

        public UploadFileOutputWrapper UploadFile(int hwnd, string integracion, string prac, string zam, string pac, string fileName, string uploadFileContent)
        {
            // The file content travels as the string the caller passes, with no encoding or size
            // handling here.
            JObject json = new UploadFileInputBuilder()
            {
                Prac = prac,
                Zam = zam,
                Pac = pac,
                UploadFileContent = uploadFileContent,
                FileName = fileName
            }.BuildJson();
            return new UploadFileOutputWrapper(integrationServiceInvoker.Invoke(hwnd, integracion, "uploadfile", json));
        }

        /// <summary>
        /// The BooleanSwitch is named after the lower-cased class name, "integrationservice", and
        /// has default value "1". Tracing in the Async methods is therefore on unless configuration
        /// sets the switch otherwise. Its DisplayName supplies the bracketed prefix of each trace
        /// line, followed by the method name, an ISO 8601 timestamp and the key.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IntegrationService).Name.ToLowerInvariant(), string.Format("Protokoluje rozhrani {0}", typeof(IntegrationService).ToString()), "1");

        /// <summary>
        /// Example: {"RequestedRange":"all","users":[...]} yields requestedRange "all" and
        /// resultJson {"users":[...]}. {"requestedrange":"x"} yields "x" and null, and a null input
        /// yields null for both outputs.
        /// </summary>
        private static void ExtractRequestedRange(JObject userJson, out string requestedRange, out JObject resultJson)
        {
            requestedRange = null;
            resultJson = null;
            if (userJson != null)
            {
                // The deep copy lets the property be removed without altering the caller's object.
                resultJson = (JObject)userJson.DeepClone();
                JToken value;
                if (resultJson.TryGetValue(REQUESTEDRANGE_NAME, StringComparison.OrdinalIgnoreCase, out value))
                {
                    // Parent is the JProperty that holds the value, so removing it drops both name
                    // and value; the detached value can still be read on the next line.
                    value.Parent.Remove();
                    // ToString on a string JValue returns its text without JSON quotes, e.g. all;
                    // an object or array value would give its JSON text instead.
                    requestedRange = value.ToString();
                }
                // An object left with no properties, including an empty input {}, becomes null, so
                // the builder receives no UsersJson.
                if (resultJson.Count == 0)
                {
                    resultJson = null;
                }
            }
        }
    }
}
