/*
 * Exposes a host-facing API for running B2B queries and showing their configuration, history,
 * comparison and notification UI. Initialize copies start-up data into
 * EKontrolModuleSettings.Instance. Each query or dialog then builds its own ClientContext from
 * ClientSettings.CommunicationSettings. An operaceType request goes through OperaceToTasks, the
 * lite-edition check and a B2BClientMultiTask, run either synchronously or asynchronously, and
 * TasksToOperaceOdpoved folds the task results back into an operaceOdpovedType. Asynchronous runs
 * are tracked by string cookies in _runningOperations: EndInvoke, AbortInvoke, or PopAsyncResult
 * once the run is complete, removes a cookie, and later calls with it throw ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using ECommunication.EKontrol.AIS;
using ECommunication.EKontrol.ClientTasks;
using ECommunication.EKontrol.XML;
using ECommunication.Properties;
using ECommunication.UI;
using ECommunication.UI.EKontrol;
using ECommunication.UI.EKontrol.Comparison;
using ECommunicationServer;
using ECommunicationServer.Auth;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using InfoRegPojKeKapitaciWebReference = ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;

namespace ECommunication.EKontrol
{
    /// <summary>
    /// Hlavní třída pro moduly eŠkoly, eMIS a další.
    /// </summary>
    public class EKontrolStarter
    {
        #region Fields

        /// <summary>
        /// Maps each asynchronous-run cookie to its RunningOperation, which holds the IAsyncResult
        /// and the originating operaceType. Its SyncRoot is locked while a new run is registered
        /// and while Close walks all cookies.
        /// </summary>
        private RunningOperationList _runningOperations = new RunningOperationList();

        #endregion Fields

        #region Methods

        /// <summary>
        /// Call before the other members so that identity, licence and UI settings are in place.
        /// The ClientSettings argument is stored even when null, and the getter then falls back to
        /// a default instance. When initData is null, nothing else changes.
        /// </summary>
        public void Initialize(ClientSettings clientSettings, InitData initData)
        {
            // Most fields below overwrite module settings only when initData carries a non-empty
            // string or a non-null nullable. A missing value therefore keeps whatever was set
            // before. For example, UserEmail "" leaves the earlier e-mail in place.
            ClientSettings = clientSettings;

            if (initData != null)
            {
                if (!string.IsNullOrEmpty(initData.Employee))
                {
                    // Employee and User forward to EKontrolModuleSettings.Instance, so these
                    // assignments change module-wide state rather than a field of this object.
                    Employee = initData.Employee;
                }
                if (!string.IsNullOrEmpty(initData.User))
                {
                    User = initData.User;
                }
                if (!string.IsNullOrEmpty(initData.UserEmail))
                {
                    ModuleSettings.UserEmail = initData.UserEmail;
                }
                if (!string.IsNullOrEmpty(initData.UserHcpCode))
                {
                    ModuleSettings.UserHcpCode = initData.UserHcpCode;
                }
                if (!string.IsNullOrEmpty(initData.UserLicenceSerialNumber))
                {
                    ModuleSettings.UserLicenceSerialNumber = initData.UserLicenceSerialNumber;
                }
                if (!string.IsNullOrEmpty(initData.ProductName))
                {
                    ModuleSettings.ProductName = initData.ProductName;
                }
                if (!string.IsNullOrEmpty(initData.ProductVersion))
                {
                    ModuleSettings.ProductVersion = initData.ProductVersion;
                }
                if (!string.IsNullOrEmpty(initData.DefaultHelpUrl))
                {
                    ModuleSettings.DefaultHelpUrl = initData.DefaultHelpUrl;
                }
                if (initData.FormScalingFactor != null)
                {
                    ModuleSettings.FormScalingFactor = initData.FormScalingFactor.Value;
                }
                if (initData.UseCompatibleTextRendering != null)
                {
                    ModuleSettings.UseCompatibleTextRendering = initData.UseCompatibleTextRendering.Value;
                }
                if (initData.EnableVisualStyles != null)
                {
                    ModuleSettings.EnableVisualStyles = initData.EnableVisualStyles.Value;
                }
                if (initData.IsLiteEdition != null)
                {
                    // IsLiteEdition is the one value here stored on this starter itself. It later
                    // controls the licence checks in the query methods and in CheckTaskForLicense.
                    IsLiteEdition = initData.IsLiteEdition.Value;
                }
                // TrialVersion, ValvivexServer and DifferenceComparisonHelpUrl are assigned
                // unconditionally, so a null in initData clears any earlier value.
                ModuleSettings.TrialVersion = initData.TrialVersion;
                // A ValvivexServer element is optional, but when it is present, ServerName,
                // AisType and AisUrl must all be non-blank. Otherwise initialisation stops before
                // the settings are stored.
                if (initData.ValvivexServer != null)
                {
                    // When one of these checks throws, the assignments made earlier in this method
                    // have already been applied to the module settings.
                    if (String.IsNullOrWhiteSpace(initData.ValvivexServer.ServerName))
                    {
                        throw new ArgumentException("InitData contains element ValvivexServer, but mandatory field ServerName is empty.");
                    }
                    if (String.IsNullOrWhiteSpace(initData.ValvivexServer.AisType))
                    {
                        throw new ArgumentException("InitData contains element ValvivexServer, but mandatory field AisType is empty.");
                    }
                    if (String.IsNullOrWhiteSpace(initData.ValvivexServer.AisUrl))
                    {
                        throw new ArgumentException("InitData contains element ValvivexServer, but mandatory field AisUrl is empty.");
                    }
                }
                ModuleSettings.ValvivexServer = initData.ValvivexServer;
                ModuleSettings.DifferenceComparisonHelpUrl = initData.DifferenceComparisonHelpUrl;
            }
        }

        /// <summary>
        /// Vytvoří instanci třídy persistoru <see cref="LocalPersistor"/> podle názvu jeho typu
        /// a inicializuje ji s danou connection stringem.
        /// </summary>
        /// <param name="assemblyQualifiedName">Assembly Qualified Name typu persistoru.
        /// Příklad: "ECommunication.EKontrol.Persistence.MsSqlEKontrolPersistor, ECommunication".</param>
        /// <param name="connectionString">Connection string.
        /// Příklad pro MS SQL: "Data Source=server\instance;Initial Catalog=MojeDatabaze;Integrated Security=True".</param>
        public void CreateLocalPersistorByName(string assemblyQualifiedName, string connectionString)
        {
            // Both null and empty names are rejected here, each with ArgumentNullException.
            if (String.IsNullOrEmpty(assemblyQualifiedName))
            {
                throw new ArgumentNullException("assemblyQualifiedName");
            }
            // With throwOnError true, Type.GetType throws if the name cannot be resolved.
            // Activator.CreateInstance needs a public parameterless constructor, and the cast
            // throws InvalidCastException if the type does not implement IEKontrolPersistor.
            IEKontrolPersistor persistor = (IEKontrolPersistor)Activator.CreateInstance(Type.GetType(assemblyQualifiedName, true));
            persistor.Initialize(connectionString);
            // The new persistor is published only after its Initialize has returned. If Initialize
            // throws, the previously set LocalPersistor stays in place.
            LocalPersistor = persistor;
        }

        /// <summary>
        /// Vrací nastavení modulu.
        /// </summary>
        public EKontrolModuleSettings ModuleSettings
        {
            get
            {
                // No state is kept on this object: every read returns
                // EKontrolModuleSettings.Instance. All settings written through this property
                // therefore go to that shared object.
                return EKontrolModuleSettings.Instance;
            }
        }

        private ClientSettings _clientSettings;
        /// <summary>
        /// Nastavení klientské aplikace.
        /// </summary>
        public ClientSettings ClientSettings
        {
            get
            {
                // The getter creates a default ClientSettings on first read, or after a null was
                // assigned, so callers such as ShowConfiguration never see null here.
                if (_clientSettings == null)
                {
                    _clientSettings = new ClientSettings();
                }
                return _clientSettings;
            }
            set
            {
                _clientSettings = value;
            }
        }

        /// <summary>
        /// Identifikace Employee.
        /// </summary>
        public string Employee
        {
            get
            {
                return EKontrolModuleSettings.Instance.Employee;
            }
            set
            {
                EKontrolModuleSettings.Instance.Employee = value;
            }
        }

        /// <summary>
        /// Identifikace uživatele, který je právě přihlášen v MIS.
        /// Pokud není uživatel nikdo přihlášen, pak prázdný string.
        /// </summary>
        public string User
        {
            get
            {
                return EKontrolModuleSettings.Instance.User;
            }
            set
            {
                EKontrolModuleSettings.Instance.User = value;
            }
        }

        /// <summary>
        /// Persistor, který má být jako lokální user settings.
        /// </summary>
        public IEKontrolPersistor LocalPersistor
        {
            get
            {
                return EKontrolModuleSettings.Instance.LocalPersistor;
            }
            set
            {
                EKontrolModuleSettings.Instance.LocalPersistor = value;
            }
        }

        /// <summary>
        /// Pokud true, odpovědi lokálního serveru by měly používat testovací URL zdrojů.
        /// </summary>
        public bool LocalServerUsesTestUrls
        {
            get
            {
                return EKontrolModuleSettings.Instance.LocalServerUsesTestUrls;
            }
            set
            {
                EKontrolModuleSettings.Instance.LocalServerUsesTestUrls = value;
            }
        }

        /// <summary>
        /// Passes straight through to LocalPersistor, so reading or writing this before a persistor
        /// is set throws NullReferenceException.
        /// </summary>
        public Object DatabaseConnectionObject
        {
            get
            {
                return LocalPersistor.DatabaseConnectionObject;
            }
            set
            {
                LocalPersistor.DatabaseConnectionObject = value;
            }
        }

        /// <summary>
        /// Must be set before ShowBubble or ShowCommonMessageBubble, which throw
        /// InvalidOperationException while it is null.
        /// </summary>
        public INotificationDisplay NotificationDisplay { get; set; }

        public ICriticalExceptionResolver CriticalExceptionResolver
        {
            get
            {
                return EKontrolModuleSettings.Instance.CriticalExceptionResolver;
            }
            set
            {
                EKontrolModuleSettings.Instance.CriticalExceptionResolver = value;
            }
        }

        public bool IsLiteEdition { get; set; }

        /// <summary>
        /// The dialog edits a clone. Cancelling leaves the current ClientSettings untouched, and OK
        /// replaces them with the dialog's edited object.
        /// </summary>
        public void ShowConfiguration(IWin32Window dlgOwner)
        {
            ModuleSettings.ApplyVisualSettings();

            using (ConfigurationFrm frm = new ConfigurationFrm())
            {
                frm.Configuration = ClientSettings.Clone();
                if (frm.ShowDialog(dlgOwner) == DialogResult.OK)
                {
                    ClientSettings = frm.Configuration;
                }
            }
        }

        /// <summary>
        /// Zobrazí dialog s aktuální konfigurací připojení k serveru
        /// (ECommunication.exe nebo VALVIVEX B2B server).
        /// </summary>
        public void ShowGatewayConfiguration(IWin32Window dlgOwner)
        {
            // Throws ArgumentException unless the current communication settings have UseGateway
            // set.
            ShowGatewayConfiguration(dlgOwner, ClientSettings.CommunicationSettings);
        }

        internal static void ShowGatewayConfiguration(IWin32Window dlgOwner, ClientCommunicationSettings communicationSettings)
        {
            if (communicationSettings == null)
            {
                throw new ArgumentNullException("communicationSettings");
            }
            if (!communicationSettings.UseGateway)
            {
                throw new ArgumentException("Gateway configuration is available only when UseGateway is true", "communicationSettings");
            }

            // The settings are loaded inside PromptForCredentialsOnAuthFailure, so the load runs
            // through that helper's authentication-failure handling. settings is assigned only
            // inside the delegate.
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(communicationSettings);
            ServerSettings settings = null;
            AuthHelper.PromptForCredentialsOnAuthFailure(dlgOwner, ctx, delegate
            {
                settings = ctx.LoadServerSettings();
            });
            // If the delegate never assigned settings, or the load returned null, no dialog is
            // shown and nothing is saved.
            if (settings == null)
            {
                return;
            }

            // Both the admin check and the test-URL flag are read before the form opens. A user
            // without the Admin role gets a read-only form with a warning text.
            bool authorized = ctx.HasAuthorization(Role.Admin);
            bool usesTestUrls = ctx.GetServerUsesTestUrls();

            DialogResult dlgResult;
            using (ServerConfigurationFrm frm = new ServerConfigurationFrm())
            {
                frm.Context = ctx;
                frm.Configuration = settings;
                frm.UsesTestUrls = usesTestUrls;
                if (!authorized)
                {
                    frm.ReadOnly = true;
                    frm.WarningText = Resources.SETTING_IS_READONLY_NO_ADMIN;
                }
                // The mouse cursor in effect before the modal dialog is restored once the dialog
                // closes.
                Cursor currentCursor = Cursor.Current;
                dlgResult = frm.ShowDialog(dlgOwner);
                Cursor.Current = currentCursor;
                if (dlgResult == DialogResult.OK)
                {
                    settings = frm.Configuration;
                }
            }
            // The save runs after the form has been disposed, using the configuration copied out
            // of it, and only when the dialog returned OK.
            if (dlgResult == DialogResult.OK)
            {
                ctx.SaveServerSettings(settings);
            }
        }

        /// <summary>
        /// Zobrazí obrazovku pro zobrazení historie dotazů.
        /// </summary>
        /// <param name="filter">Počáteční filtr pro výsledky, který je použit buď na nezměněný filtr, nebo na první zobrazení filtru</param>
        /// <param name="showFilterFirst">True, pokud se neprovede dotaz na data po spuštění s filtrem "filter", ale zobrazí se dialog pro úpravu filtru</param>
        public void ShowCacheHistory(IWin32Window dlgOwner, CacheFilter filter, bool showFilterFirst)
        {
            ModuleSettings.ApplyVisualSettings();
            // Each call builds a new ClientContext from the current communication settings, so
            // settings changed since the last call take effect.
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            CacheHistoryFrm.ShowDialog(dlgOwner, ctx, filter, showFilterFirst);
        }

        public void CompareResults(IWin32Window dlgOwner, B2BClientTask[] tasks)
        {
            // All three checks run before any UI work, so a null array, an empty array or a null
            // element throws without showing the form.
            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }
            if (tasks.Length < 1)
            {
                throw new ArgumentException("Input array contains no items", "tasks");
            }
            if (Array.Exists(tasks, delegate (B2BClientTask T) { return T == null; }))
            {
                throw new ArgumentException("Input array contains null items", "tasks");
            }

            ModuleSettings.ApplyVisualSettings();
            using (ComparisonFrm frm = new ComparisonFrm())
            {
                frm.Tasks = tasks;
                // Clicks on the form's help link are re-raised as this object's
                // DifferenceComparisonHelpUrlClicked event with the same event args.
                frm.DifferenceComparisonHelpUrlClicked += delegate (object s, LinkClickedCancelEventArgs e) { OnDifferenceComparisonHelpUrlClicked(e); };
                frm.ShowDialog(dlgOwner);
            }
        }

        public void ShowBubble(B2BClientTask[] tasks)
        {
            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }
            if (tasks.Length < 1)
            {
                throw new ArgumentException("Input array contains no items", "tasks");
            }
            if (Array.Exists(tasks, delegate (B2BClientTask T) { return T == null; }))
            {
                throw new ArgumentException("Input array contains null items", "tasks");
            }
            // The task array is validated before the NotificationDisplay check, so a bad array
            // reports ArgumentException even when no display is set.
            if (NotificationDisplay == null)
            {
                throw new InvalidOperationException("No NotificationDisplay has been set");
            }

            ECommunication.UI.EKontrol.HTML.Visualizer.ShowBubble(tasks, NotificationDisplay);
        }

        public void ShowCommonMessageBubble(string caption, string message, string hyperlinkUrl, string hyperlinkText, MessageIcon iconType)
        {
            // Only message is checked here. The caption, hyperlink URL and hyperlink text are
            // passed on as given.
            if (String.IsNullOrEmpty(message))
            {
                throw new ArgumentNullException("message");
            }
            if (NotificationDisplay == null)
            {
                throw new InvalidOperationException("No NotificationDisplay has been set");
            }

            ECommunication.UI.EKontrol.HTML.Visualizer.ShowCommonMessage(caption, message, hyperlinkUrl, hyperlinkText, iconType, NotificationDisplay);
        }

        public void TestStavPojisteniB2B(IWin32Window dlgOwner, String cisloPojistence, DateTime? kDatu)
        {
            ClientCommunicationSettings communicationSettings = ClientSettings.CommunicationSettings;
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(communicationSettings);
            ModuleSettings.ApplyVisualSettings();
            // Opens the test dialog pre-filled with the given number and optional date, using a
            // freshly built client context.
            Test_StavPojisteniB2BFrm.ShowDialog(dlgOwner, ctx, null, false, cisloPojistence, kDatu);
        }

        public void TestRegistracePojistencePZSB2B(IWin32Window dlgOwner, String cisloPojistence, DateTime? kDatu)
        {
            ClientCommunicationSettings communicationSettings = ClientSettings.CommunicationSettings;
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(communicationSettings);
            ModuleSettings.ApplyVisualSettings();
            Test_RegistracePojistencePZSB2BFrm.ShowDialog(dlgOwner, ctx, null, false, cisloPojistence, kDatu);
        }

        public static void ResolveHtmlResponseException(IWin32Window dlgOwner, String responseBody)
        {
            HtmlResponseExceptionFrm.ShowDialog(dlgOwner, responseBody);
        }

        /// <summary>
        /// Synchronous single query. A null or whitespace-only number throws, and other numbers are
        /// trimmed before being sent, so " 123 " is sent as "123". prijmeni is passed on unchecked.
        /// </summary>
        public stavPojisteniB2BOdpoved Get_stavPojisteniB2B(String cisloPojistence, DateTime kDatu, string prijmeni)
        {
            if(String.IsNullOrWhiteSpace(cisloPojistence))
            {
                throw new ArgumentNullException("cisloPojistence");
            }
            cisloPojistence = cisloPojistence.Trim();

            stavPojisteniB2B req = new stavPojisteniB2B();
            req.cisloPojistence = cisloPojistence;
            req.kDatu = kDatu;
            req.prijmeni = prijmeni;
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            return ctx.Process_stavPojisteniB2B(req, null, false);
        }

        public stavSmlouvyICPICPPB2BOdpoved Get_stavSmlouvyICPICPPB2B(String icp, DateTime kDatu)
        {
            if (String.IsNullOrWhiteSpace(icp))
            {
                throw new ArgumentNullException("icp");
            }
            icp = icp.Trim();
            int icp_icpp;
            // Int32.TryParse with default styles accepts an optional leading sign. So "42" becomes
            // 42, "-42" becomes -42, and "4A2" throws ArgumentException.
            if (!Int32.TryParse(icp, out icp_icpp))
            {
                throw new ArgumentException(String.Format("Value icp='{0}' has invalid format.", icp));
            }
            // The format check comes first, so in the lite edition a malformed icp still reports
            // ArgumentException rather than the licence message.
            if (IsLiteEdition)
            {
                throw new UserException(Resources.EKR_LITE_STAV_SML);
            }

            stavSmlouvyICPICPPB2BZadost req = new stavSmlouvyICPICPPB2BZadost();
            req.ICP_ICPP = icp_icpp;
            req.kDatu = kDatu;
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            return ctx.Process_stavSmlouvyICPICPPB2B(req, null, false);
        }

        public ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse Get_InfoRegPojKeKapitaciB2B(String cisloPojistence, DateTime kDatu)
        {
            if (String.IsNullOrWhiteSpace(cisloPojistence))
            {
                throw new ArgumentNullException("cisloPojistence");
            }
            cisloPojistence = cisloPojistence.Trim();
            if (IsLiteEdition)
            {
                throw new UserException(Resources.EKR_LITE_KAP);
            }

            ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistrace req = new ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistrace();
            req.cisloPojistence = cisloPojistence;
            req.kDatu = kDatu;
            // XmlSerializer writes kDatu only when the paired kDatuSpecified member is true, so
            // without this line the date would not be sent.
            req.kDatuSpecified = true;
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            return ctx.Process_InfoRegPojKeKapitaciB2B(req, null, false);
        }

        public overeniPoskytnutePeceOdpovedTyp Get_OvereniPoskytnutePeceB2B(overeniPoskytnutePeceTyp request)
        {
            if(request == null)
            {
                throw new ArgumentNullException("cisloPojistence");
            }
            
            // The caller-built request object is sent as is, without trimming or validation of its
            // fields.
            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            return ctx.Process_OvereniPoskytnutePeceB2B(request, null, false);
        }

        /// <summary>
        /// A null array throws, but an empty array returns at once, without a licence check or a
        /// client context. The results stay on the task objects themselves: Error, B2BData,
        /// PortalResponse and Differences.
        /// </summary>
        public void Invoke(B2BClientTask[] tasks)
        {
            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }
            if (tasks.Length < 1)
            {
                return;
            }

            // In the lite edition, tasks not covered by the licence get their Error set here. They
            // are still passed to the multi-task afterwards.
            CheckTasksForLicense(tasks);

            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            B2BClientMultiTask mTask = new B2BClientMultiTask(tasks);
            mTask.Invoke(ctx);
        }

        /// <summary>
        /// Builds one task per request flag that is set, in a fixed order: stavPojisteni,
        /// registrace, kapitace, stavSmlouvy, overeni. With no flag set, the array is empty. The
        /// resolvers are attached only to the stavPojisteni and registrace tasks.
        /// </summary>
        internal static B2BClientTask[] OperaceToTasks(operaceType op,
            StavPojisteniB2BDifferenceResolver stavPojisteniDiffResolver,
            RegistracePojistencePZSB2BDifferenceResolver regPojDiffResolver)
        {
            List<B2BClientTask> allTasks = new List<B2BClientTask>();

            if (op.pozadavek_prubehpojisteni)
            {
                stavPojisteniB2BClientTask task = new stavPojisteniB2BClientTask(op.cpoj, op.keDni);
                task.CeleJmenoPojistence = op.jmpoj;
                task.DifferenceResolver = stavPojisteniDiffResolver;
                // AIS data for comparison is attached only when pozadavek_porovnani is set.
                // Otherwise the task runs without local data to compare against.
                if (op.pozadavek_porovnani)
                {
                    task.AISData = op.aisData.stavPojisteni;
                }
                allTasks.Add(task);
            }
            if (op.pozadavek_stavregistrace)
            {
                RegistracePojistencePZSB2BClientTask task = new RegistracePojistencePZSB2BClientTask(op.cpoj, op.keDni, op.odb);
                task.AktualniICZ = op.icz;
                task.UpozornitNaRozdielneICP = op.pozadavek_porovnani_stavregistrace_icp;
                task.CeleJmenoPojistence = op.jmpoj;
                task.DifferenceResolver = regPojDiffResolver;
                if (op.pozadavek_porovnani)
                {
                    task.AISData = op.aisData.registracePZS;
                }
                allTasks.Add(task);
            }
            if (op.pozadavek_stavkapitace)
            {
                InfoRegPojKeKapitaciB2BClientTask task = new InfoRegPojKeKapitaciB2BClientTask(op.cpoj, op.keDni);
                task.CeleJmenoPojistence = op.jmpoj;
                if (op.pozadavek_porovnani)
                {
                    task.AISData = op.aisData.kapitace;
                }
                allTasks.Add(task);
            }
            if (op.pozadavek_stavsmlouvy)
            {
                stavSmlouvyICPICPPB2BClientTask task = new stavSmlouvyICPICPPB2BClientTask(op.icp, op.keDni);
                if (op.pozadavek_porovnani)
                {
                    task.AISData = op.aisData.stavSmlouvy;
                }
                allTasks.Add(task);
            }
            if (op.pozadavek_overeniposkytnutepece)
            {
                // The codes may be separated by commas, spaces, semicolons or pipes, and empty
                // pieces are dropped. For example, "A01, B02;;C03|" yields ["A01","B02","C03"].
                string[] kody = op.kodyPece.Split(new char[] { ',', ' ', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);

                // This task gets no AISData or DifferenceResolver, and kvadrant and zub are always
                // null here.
                OvereniPoskytnutePeceB2BClientTask task = new OvereniPoskytnutePeceB2BClientTask(
                    cisloPojistence: op.cpoj,
                    kodyPece: kody,
                    kvadrant: null,
                    zub: null,
                    idSubjektu: op.icz,
                    duvodVolani: op.pozadavek_overeniposkytnutepece_duvod
                    );

                allTasks.Add(task);
            }

            return allTasks.ToArray();
        }

        /// <summary>
        /// Array.Find returns the first task of each type, so only one task per kind is reported. A
        /// section stays null when no task of that type is present.
        /// </summary>
        internal static operaceOdpovedType TasksToOperaceOdpoved(operaceType orgOperace, B2BClientTask[] tasks)
        {
            operaceOdpovedType operaceOdpoved = new operaceOdpovedType();
            operaceOdpoved.operace = orgOperace;

            List<Difference> allDifferences = new List<Difference>();

            // A task with Error set produces an exception element carrying the message and full
            // type name. Otherwise the task's server data is copied as ServerResponse.
            stavSmlouvyICPICPPB2BClientTask taskOdberatel =
                (stavSmlouvyICPICPPB2BClientTask)Array.Find(tasks, delegate (B2BClientTask T) { return T is stavSmlouvyICPICPPB2BClientTask; });
            if (taskOdberatel != null)
            {
                operaceOdpoved.stavsmlouvy = new operaceOdpovedTypeStavsmlouvy();
                if (taskOdberatel.Error == null)
                {
                    operaceOdpoved.stavsmlouvy.ServerResponse = taskOdberatel.B2BData;
                }
                else
                {
                    operaceOdpoved.stavsmlouvy.exception = new exceptionType { message = taskOdberatel.Error.Message, TypeOfException = taskOdberatel.Error.GetType().FullName };
                }
                if(taskOdberatel.Differences != null)
                {
                    allDifferences.AddRange(taskOdberatel.Differences);
                }
            }

            stavPojisteniB2BClientTask taskPojistenecPP =
                (stavPojisteniB2BClientTask)Array.Find(tasks, delegate (B2BClientTask T) { return T is stavPojisteniB2BClientTask; });
            if (taskPojistenecPP != null)
            {
                operaceOdpoved.prubehpojisteni = new operaceOdpovedTypePrubehpojisteni();
                if (taskPojistenecPP.Error == null)
                {
                    operaceOdpoved.prubehpojisteni.ServerResponse = taskPojistenecPP.B2BData;
                }
                else
                {
                    operaceOdpoved.prubehpojisteni.exception = new exceptionType { message = taskPojistenecPP.Error.Message, TypeOfException = taskPojistenecPP.Error.GetType().FullName };
                }
                if (taskPojistenecPP.Differences != null)
                {
                    allDifferences.AddRange(taskPojistenecPP.Differences);
                }
            }

            InfoRegPojKeKapitaciB2BClientTask taskAnketa =
                (InfoRegPojKeKapitaciB2BClientTask)Array.Find(tasks, delegate (B2BClientTask T) { return T is InfoRegPojKeKapitaciB2BClientTask; });
            if (taskAnketa != null)
            {
                operaceOdpoved.stavkapitace = new operaceOdpovedTypeStavkapitace();
                if (taskAnketa.Error == null)
                {
                    operaceOdpoved.stavkapitace.ServerResponse = taskAnketa.B2BData;
                }
                else
                {
                    operaceOdpoved.stavkapitace.exception = new exceptionType { message = taskAnketa.Error.Message, TypeOfException = taskAnketa.Error.GetType().FullName };
                }
                if (taskAnketa.Differences != null)
                {
                    allDifferences.AddRange(taskAnketa.Differences);
                }
            }

            RegistracePojistencePZSB2BClientTask taskStavRegistrace =
                (RegistracePojistencePZSB2BClientTask)Array.Find(tasks, delegate (B2BClientTask T) { return T is RegistracePojistencePZSB2BClientTask; });
            if (taskStavRegistrace != null)
            {
                operaceOdpoved.stavregistrace = new operaceOdpovedTypeStavregistrace();
                if (taskStavRegistrace.Error == null)
                {
                    // The registrace section takes PortalResponse, unlike the others, which take
                    // B2BData.
                    operaceOdpoved.stavregistrace.ServerResponse = taskStavRegistrace.PortalResponse;
                }
                else
                {
                    operaceOdpoved.stavregistrace.exception = new exceptionType { message = taskStavRegistrace.Error.Message, TypeOfException = taskStavRegistrace.Error.GetType().FullName };
                }
                if (taskStavRegistrace.Differences != null)
                {
                    allDifferences.AddRange(taskStavRegistrace.Differences);
                }
            }
            OvereniPoskytnutePeceB2BClientTask taskOverPoskPece =
                (OvereniPoskytnutePeceB2BClientTask)Array.Find(tasks, delegate (B2BClientTask T) { return T is OvereniPoskytnutePeceB2BClientTask; });
            if (taskOverPoskPece != null)
            {
                operaceOdpoved.overeniposkytnutepece = new operaceOdpovedTypeOvereniPoskytnutePece();
                if (taskOverPoskPece.Error == null)
                {
                    operaceOdpoved.overeniposkytnutepece.ServerResponse = taskOverPoskPece.B2BData;
                }
                else
                {
                    operaceOdpoved.overeniposkytnutepece.exception = new exceptionType { message = taskOverPoskPece.Error.Message, TypeOfException = taskOverPoskPece.Error.GetType().FullName };
                }
                if (taskOverPoskPece.Differences != null)
                {
                    allDifferences.AddRange(taskOverPoskPece.Differences);
                }
            }
            // Differences are concatenated in section order: stavSmlouvy, prubehpojisteni,
            // kapitace, registrace, overeni. porovnani is always an array and is empty when no
            // task reported differences.
            operaceOdpoved.porovnani = allDifferences.ToArray();

            return operaceOdpoved;
        }

        /// <summary>
        /// Synchronous form of the operation: build the tasks, run them, optionally show the
        /// comparison dialog, then map the results. With no request flag set, Invoke(tasks) returns
        /// at once, and CompareResults would then throw ArgumentException for the empty array.
        /// </summary>
        public operaceOdpovedType Invoke(operaceType op, IWin32Window dlgOwner,
            StavPojisteniB2BDifferenceResolver stavPojisteniDiffResolver,
            RegistracePojistencePZSB2BDifferenceResolver regPojDiffResolver)
        {
            if (op == null)
            {
                throw new ArgumentNullException("op");
            }

            B2BClientTask[] tasks = OperaceToTasks(op, stavPojisteniDiffResolver, regPojDiffResolver);

            CheckTasksForLicense(tasks);
            Invoke(tasks);
            // The comparison dialog is modal, so the response is built only after the user closes
            // it.
            if (op.pozadavek_showResult)
            {
                CompareResults(dlgOwner, tasks);
            }

            operaceOdpovedType operaceOdpoved = TasksToOperaceOdpoved(orgOperace: op, tasks: tasks);

            return operaceOdpoved;
        }

        /// <summary>
        /// A null array throws. Each task is then checked in turn.
        /// </summary>
        private void CheckTasksForLicense(B2BClientTask[] tasks)
        {
            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }

            foreach (B2BClientTask task in tasks)
            {
                CheckTaskForLicense(task);
            }
        }

        /// <summary>
        /// Outside the lite edition this does nothing. In it, only the kapitace and stavSmlouvy
        /// task types are marked with a UserException, and the other task types are left unchanged.
        /// </summary>
        private void CheckTaskForLicense(B2BClientTask task)
        {
            if (IsLiteEdition)
            {
                if (task is InfoRegPojKeKapitaciB2BClientTask)
                {
                    task.Error = new UserException(Resources.EKR_LITE_KAP);
                }
                if (task is stavSmlouvyICPICPPB2BClientTask)
                {
                    task.Error = new UserException(Resources.EKR_LITE_STAV_SML);
                }
            }
        }

        /// <summary>
        /// Starts the operation without waiting and returns a cookie. When the multi-task
        /// completes, the callback receives that cookie, and the caller then uses PopAsyncResult,
        /// EndInvoke or AbortInvoke with it.
        /// </summary>
        public string BeginInvoke(operaceType op, TaskAsyncCallback callback,
            StavPojisteniB2BDifferenceResolver stavPojisteniDiffResolver, RegistracePojistencePZSB2BDifferenceResolver regPojDiffResolver)
        {
            if (op == null)
            {
                throw new ArgumentNullException("op");
            }

            B2BClientTask[] tasks = OperaceToTasks(op, stavPojisteniDiffResolver, regPojDiffResolver);

            CheckTasksForLicense(tasks);

            ClientContext ctx = EKontrolModuleSettings.Instance.CreateClientContext(ClientSettings.CommunicationSettings);
            B2BClientMultiTask mTask = new B2BClientMultiTask(tasks);

            // The cookie is taken before the run starts so that the completion delegate can
            // capture it and pass it to the caller's callback.
            string cookie = _runningOperations.GetNextCookie();
            lock (_runningOperations.SyncRoot)
            {
                // The originating operaceType is kept with the async result so that PopAsyncResult
                // can build the response later. EndInvoke and AbortInvoke expect AsyncState to be
                // the multi-task.
                RunningOperation result = new RunningOperation(mTask.BeginInvoke(ctx,
                    delegate (IAsyncResult AR) { callback(cookie); })) { Operace = op };
                _runningOperations.Add(cookie, result);
                return cookie;
            }
        }

        /// <summary>
        /// Polls without blocking. It returns false, with a null response, while the run is still
        /// going. Once the run has completed, it calls EndInvoke, which removes the cookie and can
        /// throw the run's error. A second pop with the same cookie therefore throws
        /// ArgumentException.
        /// </summary>
        public bool PopAsyncResult(string asyncCookie, out operaceOdpovedType operationResponse)
        {
            if (String.IsNullOrEmpty(asyncCookie))
            {
                throw new ArgumentNullException("asyncCookie");
            }
            RunningOperation result = _runningOperations.Peek(asyncCookie);
            if (result == null)
            {
                throw new ArgumentException(String.Format("Invalid cookie '{0}'.", asyncCookie));
            }

            bool resultFound;
            if (result.AsyncResult.IsCompleted)
            {
                B2BClientTask[] tasks = EndInvoke(asyncCookie);
                operationResponse = TasksToOperaceOdpoved(result.Operace, tasks);
                resultFound = true;
            }
            else
            {
                operationResponse = null;
                resultFound = false;
            }
            return resultFound;
        }

        public void AbortInvoke(string asyncCookie)
        {
            if (String.IsNullOrEmpty(asyncCookie))
            {
                throw new ArgumentNullException("asyncCookie");
            }
            RunningOperation result = _runningOperations.Peek(asyncCookie);
            if (result == null)
            {
                throw new ArgumentException(String.Format("Invalid cookie '{0}'.", asyncCookie));
            }

            // Throws ArgumentException if the async result's AsyncState is not a
            // B2BClientMultiTask.
            B2BClientMultiTask mTask = result.AsyncResult.AsyncState as B2BClientMultiTask;
            if (mTask == null)
            {
                throw new ArgumentException("Invalid async result");
            }

            // The multi-task is aborted, then ended and its cookie removed, so the cookie
            // is invalid from this point on. Any later Peek with it returns null and throws
            // ArgumentException.
            mTask.Abort();
            mTask.EndInvoke(result.AsyncResult);
            _runningOperations.Remove(asyncCookie);
        }

        /// <summary>
        /// Ends the run and removes its cookie before any error is rethrown, so the cookie is gone
        /// even when this throws. A UserException is rethrown as is, and any other error is wrapped
        /// in TargetInvocationException. On success, the multi-task's tasks are returned.
        /// </summary>
        public B2BClientTask[] EndInvoke(string asyncCookie)
        {
            if (String.IsNullOrEmpty(asyncCookie))
            {
                throw new ArgumentNullException("asyncCookie");
            }
            RunningOperation result = _runningOperations.Peek(asyncCookie);
            if (result == null)
            {
                throw new ArgumentException(String.Format("Invalid cookie '{0}'.", asyncCookie));
            }

            B2BClientMultiTask mTask = result.AsyncResult.AsyncState as B2BClientMultiTask;
            if (mTask == null)
            {
                throw new ArgumentException("Invalid async result");
            }

            // The cookie is removed only after mTask.EndInvoke returns. If that call throws, the
            // cookie stays registered.
            mTask.EndInvoke(result.AsyncResult);
            _runningOperations.Remove(asyncCookie);
            if (mTask.Error is UserException)
            {
                throw mTask.Error;
            }
            if (mTask.Error != null)
            {
                throw new TargetInvocationException(mTask.Error);
            }
            return mTask.Tasks;
        }

        /// <summary>
        /// Volá se, pokud aplikace s tímto objektem končí.
        /// </summary>
        public void Close()
        {
            // Under the operations lock, every cookie that still maps to a running operation is
            // passed to AbortInvoke, which aborts it, ends it and removes it.
            lock (_runningOperations.SyncRoot)
            {
                foreach (string cookie in _runningOperations.AllCookies)
                {
                    RunningOperation op = _runningOperations.Peek(cookie);
                    if (op != null)
                    {
                        AbortInvoke(cookie);
                    }
                }
            }
        }

        /// <summary>
        /// Answers from _runningOperations alone, without touching the async result.
        /// </summary>
        internal bool IsValidCookie(string asyncCookie)
        {
            return _runningOperations.IsValidCookie(asyncCookie);
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Proběhlo-li porovnání údajů v eŠkole a AIS, zobrazí se vedle značek rozdílů odkaz pro nápovědu, viz <see cref="ModuleSettings"/>.
        /// Toto je událost okamžiku, kdy byl uživatelem aktivován odkaz (kdy uživatel na odkaz kliknul).
        /// </summary>
        public event EventHandler<LinkClickedCancelEventArgs> DifferenceComparisonHelpUrlClicked;

        /// <summary>
        /// When nothing is subscribed, the click is ignored. Otherwise subscribers receive this
        /// starter as sender and the args from the comparison form.
        /// </summary>
        protected virtual void OnDifferenceComparisonHelpUrlClicked(LinkClickedCancelEventArgs e)
        {
            if (DifferenceComparisonHelpUrlClicked != null)
            {
                DifferenceComparisonHelpUrlClicked(this, e);
            }
        }
        #endregion Events
    }
}
