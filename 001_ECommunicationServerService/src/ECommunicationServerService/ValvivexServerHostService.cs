/*
 * Implements every operation of the combined server contract, mostly by delegating. NetDo reflects
 * over the MSQL client interface to pick an overload by name and by how many of its sixteen object
 * slots are filled. It then converts the slot values to the parameter types, invokes the shared
 * client and copies ref/out results back. The VZP B2B methods first store the caller's database id
 * in the thread's AisDbId slot, then build a ClientContext whose server settings are deserialized
 * from LocalPersistor. eMessage calls clear that slot first, and NetDoKnownTypesAttribute swaps
 * NetDo's serializer behavior so string[] and object[] can travel in its object slots.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;
using ECommunicationServer;
using ECommunicationServer.Auth;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using ECommunicationServerService.eMessage;
using ECommunicationServerService.service;

namespace ECommunicationServerService
{
    /// <summary>
    /// Služby serveru na všech šesti adresách: MSQL (NetDo nad klientem MSQL), dotazy VZP B2B přes ClientContext
    /// (cache v LocalPersistor), asynchronní EKontrol, eMessage a eDavky (PostgreSQL).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ValvivexServerHostService : IValvivexServerHost
    {
        /// <summary>
        /// Trace lines are written only while this switch is enabled; the default value "1" turns
        /// it on unless configuration overrides it.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ValvivexServerHostService).Name.ToLowerInvariant(), $"Protokoluje {typeof(ValvivexServerHostService).Name}", "1");

        /// <summary>
        /// Static, so every per-call instance and every concurrent request share this one eMessage
        /// server.
        /// </summary>
        private static readonly EmessageServer emessageServer = new EmessageServer();

        /// <summary>
        /// Klient MSQL serveru: připojené databáze (Attach) platí pro všechna další volání.
        /// </summary>
        private static readonly MSQL.ISqlClient sqlClient = new MSQL.SqlClientSharp();

        #region IMSQLWcfInterface

        /// <summary>
        /// Zavolá metodu klienta MSQL jménem <paramref name="routine"/>; její parametry bere po řadě ze slotů v1..v16,
        /// parametry ref/out do slotů vrací.
        /// </summary>
        public object NetDo(string routine, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10, ref object v11, ref object v12, ref object v13, ref object v14, ref object v15, ref object v16)
        {
            // The matching "-NetDo" line is written only on normal return, so an exception leaves
            // just this opening line.
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+NetDo|{DateTime.Now:o}|{routine}");
            // For example, with overloads Foo(a, b) and Foo(a, b, c), a call with v1 and v2 set
            // and v3..v16 null matches both, and the two-parameter one wins. A null meant as the
            // third argument therefore also picks Foo(a, b); only a non-null v3 reaches Foo(a, b,
            // c).
            object[] slots = { v1, v2, v3, v4, v5, v6, v7, v8, v9, v10, v11, v12, v13, v14, v15, v16 };
            // Z přetížení to nejkratší, za jehož parametry zbývají jen prázdné sloty.
            MethodInfo method = typeof(MSQL.ISqlClient).GetMethods()
                .Where(m => m.Name == routine && slots.Skip(m.GetParameters().Length).All(s => s == null))
                .OrderBy(m => m.GetParameters().Length)
                .FirstOrDefault();
            // No overload of that name fits the filled slots, so the client gets a SOAP fault
            // instead of a reflection error.
            if (method == null)
            {
                throw new FaultException($"Unknown MSQL routine '{routine}'.");
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // Each argument is converted to its declared type; slots beyond the chosen
                // overload's parameter count are ignored.
                args[i] = ConvertSlot(slots[i], parameters[i].ParameterType);
            }
            // Reflection writes ref/out results back into the args array, which the next loop
            // reads.
            object result = method.Invoke(sqlClient, args);
            for (int i = 0; i < parameters.Length; i++)
            {
                // Only by-ref parameters are copied back; other slots keep the value the caller
                // sent, not the converted one.
                if (parameters[i].ParameterType.IsByRef)
                {
                    slots[i] = args[i];
                }
            }
            // Every slot is written back, so slots the overload did not use return unchanged to
            // the caller.
            v1 = slots[0]; v2 = slots[1]; v3 = slots[2]; v4 = slots[3]; v5 = slots[4]; v6 = slots[5]; v7 = slots[6]; v8 = slots[7];
            v9 = slots[8]; v10 = slots[9]; v11 = slots[10]; v12 = slots[11]; v13 = slots[12]; v14 = slots[13]; v15 = slots[14]; v16 = slots[15];
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-NetDo|{DateTime.Now:o}|{routine}");
            return result;
        }

        /// <summary>
        /// Makes a slot value fit a parameter type, recursing into arrays element by element.
        /// </summary>
        private static object ConvertSlot(object value, Type type)
        {
            // For ref/out parameters the value must match the underlying type, not the by-ref
            // type.
            if (type.IsByRef)
            {
                type = type.GetElementType();
            }
            // Null and values that already fit are passed on untouched.
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            // For example, an object[] holding "a" and "b" becomes a new string[] of length 2,
            // each element converted by this same method.
            if (type.IsArray && value is Array)
            {
                Array source = (Array)value;
                Array target = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    target.SetValue(ConvertSlot(source.GetValue(i), type.GetElementType()), i);
                }
                return target;
            }
            // Invariant culture makes "1.5" parse as 1.5 whatever the server's culture; a value
            // without a supported conversion throws here, before the MSQL routine runs.
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Ping and Warmup do nothing, so a successful call only shows the service answers.
        /// </summary>
        public void Ping()
        {
        }

        public void Warmup()
        {
        }

        #endregion

        #region IWcfHost

        public stavPojisteniB2BOutputWrapper Process_stavPojisteniB2B(CallContextWrapper context, string cisloPojistence, string prijmeni, WcfDate kDatu, ServerSettings settings, bool bypassCacheSearch)
        {
            // Each B2B method builds a new ClientContext for the caller, so no query state carries
            // over between requests.
            var request = new stavPojisteniB2B { cisloPojistence = cisloPojistence, prijmeni = prijmeni, kDatu = DateOf(kDatu) };
            return new stavPojisteniB2BOutputWrapper(CreateClientContext(context).Process_stavPojisteniB2B(request, settings, bypassCacheSearch));
        }

        public kapitacniRegistraceOutputWrapper Process_InfoRegPojKeKapitaciB2B(CallContextWrapper context, string cisloPojistence, WcfDate kDatu, ServerSettings settings, bool bypassCacheSearch)
        {
            // XmlSerializer writes kDatu only when kDatuSpecified is true, so without this flag
            // the date would be left out of the request.
            var request = new kapitacniRegistrace { cisloPojistence = cisloPojistence, kDatu = DateOf(kDatu), kDatuSpecified = true };
            return new kapitacniRegistraceOutputWrapper(CreateClientContext(context).Process_InfoRegPojKeKapitaciB2B(request, settings, bypassCacheSearch));
        }

        public stavSmlouvyICPICPPB2BOutputWrapper Process_stavSmlouvyICPICPPB2B(CallContextWrapper context, int icp, WcfDate kDatu, ServerSettings settings, bool bypassCacheSearch)
        {
            var request = new stavSmlouvyICPICPPB2BZadost { ICP_ICPP = icp, kDatu = DateOf(kDatu) };
            return new stavSmlouvyICPICPPB2BOutputWrapper(CreateClientContext(context).Process_stavSmlouvyICPICPPB2B(request, settings, bypassCacheSearch));
        }

        public registracePojistenceResponse Process_RegistracePojistencePZSB2B(CallContextWrapper context, registracePojistenceTyp request, ServerSettings settings, bool bypassCacheSearch)
        {
            return CreateClientContext(context).Process_RegistracePojistencePZSB2B(request, settings, bypassCacheSearch);
        }

        public overeniPoskytnutePeceOdpovedTyp Process_OvereniPoskytnutePeceB2B(CallContextWrapper context, overeniPoskytnutePeceTyp request, ServerSettings settings, bool bypassCacheSearch)
        {
            return CreateClientContext(context).Process_OvereniPoskytnutePeceB2B(request, settings, bypassCacheSearch);
        }

        public ServerSettings Process_LoadServerSettings(CallContextWrapper context)
        {
            return CreateClientContext(context).LoadServerSettings();
        }

        /// <summary>
        /// Uloží nastavení serveru do LocalPersistor (tabulka config databáze volajícího), odkud je berou dotazy.
        /// </summary>
        public void Process_SaveServerSettings(CallContextWrapper context, ServerSettings settings)
        {
            // Selects the caller's database first, since LocalPersistor picks its database from
            // the slot set there.
            UseCallersDatabase(context);
            var xml = new StringWriter();
            // Stored as ServerSettings XML so that CreateClientContext can read it back with the
            // same serializer type.
            new XmlSerializer(typeof(ServerSettings)).Serialize(xml, settings);
            ClientContext.LocalPersistor.SaveServerSettingsXml(xml.ToString());
        }

        public CacheInfoRecord[] Process_LoadCacheHistory(CallContextWrapper context, CacheFilter filter)
        {
            return CreateClientContext(context).LoadCacheHistory(filter);
        }

        public CacheRecord[] Process_LoadCacheRecords(CallContextWrapper context, CacheFilter filter)
        {
            return CreateClientContext(context).LoadCacheRecords(filter);
        }

        /// <summary>
        /// Server nemá uživatele ani role: odpovídá jako přímo připojený klient.
        /// </summary>
        public bool Process_HasAuthorization(CallContextWrapper context, Role role)
        {
            return CreateClientContext(context).HasAuthorization(role);
        }

        public bool Process_GetServerUsesTestUrls(CallContextWrapper context)
        {
            return CreateClientContext(context).GetServerUsesTestUrls();
        }

        /// <summary>
        /// A missing date means today, and a given date loses its time of day.
        /// </summary>
        private static DateTime DateOf(WcfDate date)
        {
            return date == null ? DateTime.Today : date.Value.Date;
        }

        /// <summary>
        /// Kontext dotazu: databáze volajícího (UseCallersDatabase), nastavení serveru uložená v LocalPersistor.
        /// </summary>
        private static ClientContext CreateClientContext(CallContextWrapper context)
        {
            // Sets the thread's database slot before any LocalPersistor read below.
            context = UseCallersDatabase(context);
            var communicationSettings = new ClientCommunicationSettings();
            // With no persistor or no stored XML, LocalServerSettings keeps whatever
            // ClientCommunicationSettings sets by default.
            string xml = ClientContext.LocalPersistor == null ? null : ClientContext.LocalPersistor.LoadServerSettingsXml();
            if (!string.IsNullOrEmpty(xml))
            {
                using (var reader = new StringReader(xml))
                {
                    communicationSettings.LocalServerSettings = (ServerSettings)new XmlSerializer(typeof(ServerSettings)).Deserialize(reader);
                }
            }
            // Employee and User are copied as sent, even when null.
            var clientContext = new ClientContext(communicationSettings) { Employee = context.Employee, User = context.User };
            // An empty computer name leaves ClientContext's own value in place.
            if (!string.IsNullOrEmpty(context.Computer))
            {
                clientContext.Computer = context.Computer;
            }
            return clientContext;
        }

        /// <summary>
        /// Databáze volajícího do slotu AisDbId (podle něj LocalPersistor volí databázi).
        /// </summary>
        private static CallContextWrapper UseCallersDatabase(CallContextWrapper context)
        {
            // A null context becomes an empty one, so callers may omit it.
            context = context ?? new CallContextWrapper();
            // An id sent by the caller takes precedence; the resolver is asked only when none
            // came.
            if (string.IsNullOrEmpty(context.AisDbId))
            {
                Guid dbid = new WcfDbidResolver().extractDBID();
                // Guid.Empty means nothing was resolved, and AisDbId stays empty.
                if (dbid != Guid.Empty)
                {
                    // Format "N" writes 32 hex digits without hyphens.
                    context.AisDbId = dbid.ToString("N");
                }
            }
            // The slot is set even when the id is empty, so a pooled thread never keeps the
            // database of an earlier request.
            Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), context.AisDbId);
            return context;
        }

        #endregion

        #region IEKontrolAsyncService

        public string EkrInspectPatientRequest(CallContextWrapper context, string internalPatientId, string cisloPojistence, string prijmeni, string kDatu)
        {
            // A new EKontrolAsyncService is built for each call, with a null context replaced by
            // an empty one.
            return new EKontrolAsyncService(this).EkrInspectPatientRequest(context ?? new CallContextWrapper(), internalPatientId, cisloPojistence, prijmeni, kDatu);
        }

        public int EkrInspectPatientResponse(string cookie, out InspectPatientResult patientInfo)
        {
            // This is also a fresh instance, so nothing held by the instance built in
            // EkrInspectPatientRequest is available here.
            return new EKontrolAsyncService(this).EkrInspectPatientResponse(cookie, out patientInfo);
        }

        #endregion

        #region IEmessageService

        public EmessageEventDoc[] GetEventsSmsTrueStatus(Guid[] previewStateItems)
        {
            ForgetAisDbIdSlot();
            // The PostgreSQL port is resolved on each call and passed as invariant-culture text.
            var port = new cgmserverlib.ValvivexServerConfig().ResolvePostgressPort();
            return emessageServer.GetEventsSmsTrueStatus(previewStateItems, new WcfLoginInfo(new WcfPlusLocalStorageDbidResolver()), port.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public XmlElement GetSchedulledMessages(string datumOd, string datumDo)
        {
            ForgetAisDbIdSlot();
            // The login is read once here on the request thread and then handed on as a snapshot.
            return emessageServer.GetSchedulledMessages(datumOd, datumDo, new LoginInfoSnapshot(new WcfLoginInfo(new WcfPlusLocalStorageDbidResolver())));
        }

        /// <summary>
        /// Slot AisDbId vlákna z fondu drží databázi z dřívějšího požadavku: zde platí databáze z hlaviček tohoto.
        /// </summary>
        private static void ForgetAisDbIdSlot()
        {
            Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), null);
        }

        /// <summary>
        /// Přihlášení volajícího přečtené jednou na vlákně požadavku: GetSchedulledMessages se ptá paralelně (PLINQ)
        /// a na Mono tam OperationContext.Current (hlavičky X-VALVIVEX-*) není.
        /// </summary>
        class LoginInfoSnapshot : valvivex.lib.service.ILoginInfoServerSide2
        {
            /// <summary>
            /// Every value, including ToString, is copied in the constructor, so later reads on
            /// worker threads never touch the original login.
            /// </summary>
            public LoginInfoSnapshot(valvivex.lib.service.ILoginInfo login)
            {
                AisAuthUserId = login.AisAuthUserId; AisType = login.AisType; AisUrl = login.AisUrl; AisDbId = login.AisDbId; AisUserId = login.AisUserId;
                ClientId = login.ClientId; ClientVer = login.ClientVer; CompName = login.CompName; G2ExtendedInfo = login.G2ExtendedInfo;
                text = login.ToString();
            }

            private readonly string text;
            public string AisAuthUserId { get; private set; }
            public string AisType { get; private set; }
            public string AisUrl { get; private set; }
            public Guid AisDbId { get; private set; }
            public int AisUserId { get; private set; }
            public string ClientId { get; private set; }
            public string ClientVer { get; private set; }
            public string CompName { get; private set; }
            public string G2ExtendedInfo { get; private set; }
            public override string ToString() { return text; }
        }

        #endregion

        #region IEDavkyService

        /// <summary>
        /// Each access creates a new EDavkyService, so every eDavky operation below forwards
        /// unchanged to its own instance and keeps no state between calls.
        /// </summary>
        private static IEDavkyService EDavky
        {
            get { return new ECommunicationServerPgPersistor.eDavky.EDavkyService(); }
        }

        public string[] BookOfSubmissionsLoadHCPCodes() { return EDavky.BookOfSubmissionsLoadHCPCodes(); }

        public string[] BookOfSubmissionsLoadHCPPeople() { return EDavky.BookOfSubmissionsLoadHCPPeople(); }

        public string[] BookOfSubmissionsLoadHICCodes() { return EDavky.BookOfSubmissionsLoadHICCodes(); }

        public BosInfoListDto BookOfSubmissionsLoadInfoRecords(BosListStatusDto status, ListSelectorDto selector) { return EDavky.BookOfSubmissionsLoadInfoRecords(status, selector); }

        public string[] BookOfSubmissionsLoadYears() { return EDavky.BookOfSubmissionsLoadYears(); }

        public MnInfoListDto MailboxesLoadInfoRecords(MnListStatusDto status, ListSelectorDto selector) { return EDavky.MailboxesLoadInfoRecords(status, selector); }

        public MailboxRecordDto[] MailboxesLoadMailboxes(MailboxFilterDto filterDto) { return EDavky.MailboxesLoadMailboxes(filterDto); }

        public MailboxMessageRecordDto[] MailboxesLoadMessages(MailboxMessageFilterDto filterDto) { return EDavky.MailboxesLoadMessages(filterDto); }

        public string[] MailboxesLoadYears() { return EDavky.MailboxesLoadYears(); }

        #endregion
    }

    /// <summary>
    /// Mono nečte [ServiceKnownType] ani známé typy synchronních operací: NetDo dostane string[] a object[] přes serializér
    /// svého DataContractSerializerOperationBehavior (na serveru i v klientovi: <see cref="Apply"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NetDoKnownTypesAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// Replaces the serializer behavior of each NetDo operation in the contract; it is safe to
        /// call repeatedly.
        /// </summary>
        public static void Apply(ContractDescription contract)
        {
            foreach (var operation in contract.Operations.Where(o => o.Name == "NetDo"))
            {
                var current = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                // It is already replaced, which happens because Validate, AddBindingParameters and
                // ApplyDispatchBehavior all come through here.
                if (current is NetDoSerializerBehavior)
                {
                    continue;
                }
                // The replacement is built from the operation itself, not copied from the removed
                // behavior.
                operation.Behaviors.Remove(current);
                operation.Behaviors.Add(new NetDoSerializerBehavior(operation));
            }
        }

        /// <summary>
        /// All three IServiceBehavior hooks apply the same change, so it is in place whichever hook
        /// WCF calls first.
        /// </summary>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            Validate(serviceDescription, serviceHostBase);
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            Validate(serviceDescription, serviceHostBase);
        }

        /// <summary>
        /// Covers every endpoint of the service, since each carries its own contract description.
        /// </summary>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (var endpoint in serviceDescription.Endpoints)
            {
                Apply(endpoint.Contract);
            }
        }

        /// <summary>
        /// Adds string[] and object[] to the known types of every serializer NetDo asks for, so
        /// such arrays can sit in its object-typed slots and return value.
        /// </summary>
        class NetDoSerializerBehavior : DataContractSerializerOperationBehavior
        {
            public NetDoSerializerBehavior(OperationDescription operation) : base(operation)
            {
            }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, System.Collections.Generic.IList<Type> knownTypes)
            {
                return base.CreateSerializer(type, name, ns, knownTypes.Concat(new[] { typeof(string[]), typeof(object[]) }).ToList());
            }

            /// <summary>
            /// The XmlDictionaryString overload needs the same addition, or serializers created
            /// through it would reject those arrays.
            /// </summary>
            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, System.Collections.Generic.IList<Type> knownTypes)
            {
                return base.CreateSerializer(type, name, ns, knownTypes.Concat(new[] { typeof(string[]), typeof(object[]) }).ToList());
            }
        }
    }
}
