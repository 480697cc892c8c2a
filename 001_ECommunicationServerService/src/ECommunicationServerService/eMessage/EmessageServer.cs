/*
 * Serves two e-message queries for one AIS database. The first reads archived SMS status rows,
 * with any reply details, from a local Postgres database named after the AIS id. The second
 * gathers scheduled messages from two sources in parallel: an eBooking service, used only when
 * deploy.xml records a new enough version, and a G2 connector, used only when the AIS id is in the
 * configured AIS list. It merges their DataItem nodes into one DataArray wrapped in a
 * VirtualSmsListDocument. The instance caches the AIS list and a lazily created connector factory
 * between calls.
 */
using valvivex.lib;
using valvivex.lib.service;
using cgmserverlib;
using cz.valvivex.com.EBooking;
using ECommunicationServerService.eMessage.eBooking;
using ECommunicationServerService.service;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ECommunicationServerNpgsqlPersistor;
using System.Globalization;
using Npgsql;
using valvivex.servercore;
using valvivex.lib.cgmserver;
using System.Text;

namespace ECommunicationServerService.eMessage
{
    /// <summary>
    /// Status and ReplySmsResult hold integers as invariant-culture strings. A row without a reply
    /// has ReplySmsId Guid.Empty, ReplySmsResult "-1" and ReplySmsDate default(DateTime).
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class EmessageEventDoc
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public Guid ReplySmsId { get; set; }
        [DataMember]
        public string ReplySmsResult { get; set; }
        [DataMember]
        public DateTime ReplySmsDate { get; set; }
    }

    public partial class EmessageServer
    {
        /// <summary>
        /// Minimum eBooking version for scheduled-message queries; compared against the version
        /// read from deploy.xml.
        /// </summary>
        private const string EBOOKING_SERVER_VERSION_SUPPORTING_GETSCHEDULLEDMESSAGES = "1.1.946.0";

        /// <summary>
        /// Gates every Trace line in this class. Its display name is the lower-cased class name,
        /// and the default value "1" leaves it enabled unless configuration says otherwise.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(EmessageServer).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(EmessageServer), "1");

        /// <summary>
        /// Built on the first aisListTryGetValue call and then kept for the life of the instance,
        /// keyed by each entry's Dbid.
        /// </summary>
        private Dictionary<Guid, IDatabaseAisInfo> aisList;
        private object _g2ConnectorFactoryLock = new object();
        private G2ConnectorFactory _g2ConnectorFactory;

        /// <summary>
        /// Creates the factory at most once; the lock keeps concurrent callers from building two.
        /// </summary>
        private G2ConnectorFactory g2ConnectorFactory
        {
            get
            {
                lock (_g2ConnectorFactoryLock)
                {
                    if (_g2ConnectorFactory == null)
                    {
                        _g2ConnectorFactory = new G2ConnectorFactory();
                    }
                }
                return _g2ConnectorFactory;
            }
        }

        /// <summary>
        /// Opens a short-lived connection per call and returns one event per archive row whose
        /// smsid is in the given ids.
        /// </summary>
        public EmessageEventDoc[] GetEventsSmsTrueStatus(Guid[] previewStateItems, ILoginInfo loginInfo, string postgresPort)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetEventsSmsTrueStatus|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), loginInfo, postgresPort));
            EmessageEventDoc[] eventsEmsg;
            try
            {
                // The database name is "ais" plus AisDbId in "N" format, which is 32 hex digits
                // with no dashes. Pooling is capped at two connections, and commands may run up to
                // 180 seconds.
                var ConnectionString = string.Format("Server=127.0.0.1;Port={0};Database={1};User ID=emessage;Password=DB_PASSWORD_PLACEHOLDER;Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2", postgresPort,
                   string.Format("ais{0}", loginInfo.AisDbId.ToString("N")));
                using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (var npgcommand = connection.CreateCommand())
                    {
                        var sql = "SELECT a.datetimeserver,a.smsid,a.statussms,a.iduser,a.replysmsid,a.replysmsresult,d.receivetimekonzulta FROM emessage.archiv a LEFT JOIN emessage.dosle d ON d.smsid = a.replysmsid WHERE a.smsid = ANY(@ids)";
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|sql|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), sql));
                        npgcommand.CommandText = @sql;
                        // The whole Guid array binds as one array parameter for ANY. Ids with no
                        // row produce nothing, and duplicate ids do not repeat rows. Rows come
                        // back in database order, not input order.
                        npgcommand.Parameters.AddWithValue("ids", previewStateItems);
                        using (var reader = npgcommand.ExecuteReader())
                        {
                            var eventsEmsgQueue = new Queue<EmessageEventDoc>();
                            while (reader.Read())
                            {
                                // datetimeserver is stored as text and is parsed later with
                                // DateTime.Parse under the current culture.
                                var datetimeserverString = reader.GetString(reader.GetOrdinal("datetimeserver"));
                                var smsId = reader.GetGuid(reader.GetOrdinal("smsid"));
                                var statusSms = reader.GetInt32(reader.GetOrdinal("statussms"));
                                var iduser = reader.GetInt32(reader.GetOrdinal("iduser"));

                                var replysmsidOrdinal = reader.GetOrdinal("replysmsid");
                                // The LEFT JOIN gives null reply columns for messages with no
                                // reply; these map to Guid.Empty and -1.
                                var replysmsid = reader.IsDBNull(replysmsidOrdinal) ? Guid.Empty : reader.GetGuid(replysmsidOrdinal);

                                var replysmsresultOrdinal = reader.GetOrdinal("replysmsresult");
                                var replysmsresult = reader.IsDBNull(replysmsresultOrdinal) ? -1 : reader.GetInt32(replysmsresultOrdinal);

                                var receivetimekonzultaOrdinal = reader.GetOrdinal("receivetimekonzulta");
                                DateTime receivetimekonzulta = new DateTime();
                                // The receive time is read only when a reply id exists. Otherwise
                                // it stays at DateTime's default value.
                                if (replysmsid != Guid.Empty && !reader.IsDBNull(receivetimekonzultaOrdinal))
                                {
                                    receivetimekonzulta = DateTime.Parse(reader.GetString(receivetimekonzultaOrdinal));
                                }

                                EmessageEventDoc ev = new EmessageEventDoc();
                                ev.Date = System.DateTime.Parse(datetimeserverString);
                                ev.Id = smsId;
                                ev.Status = statusSms.ToString(CultureInfo.InvariantCulture);
                                ev.UserId = iduser;
                                ev.ReplySmsId = replysmsid;
                                ev.ReplySmsResult = replysmsresult.ToString(CultureInfo.InvariantCulture);
                                ev.ReplySmsDate = receivetimekonzulta;
                                eventsEmsgQueue.Enqueue(ev);
                            }
                            // An empty array, not null, when no ids match.
                            eventsEmsg = eventsEmsgQueue.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetEventsSmsTrueStatus.EX|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), loginInfo, ex));
                // Rethrows with the original stack after tracing, so callers see the database or
                // parse error itself.
                throw;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetEventsSmsTrueStatus|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), loginInfo, eventsEmsg != null ? string.Join(" , ", eventsEmsg.Select(r => string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}", r.Date, r.Id, r.UserId, r.Status, r.ReplySmsId, r.ReplySmsResult, r.ReplySmsDate))) : null));
            return eventsEmsg;
        }

        /// <summary>
        /// Runs both sources, merges their items and returns the serialized VirtualSmsListDocument
        /// element.
        /// </summary>
        public XmlElement GetSchedulledMessages(string datumOd, string datumDo, ILoginInfo loginInfo)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetSchedulledMessages|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), datumOd, datumDo, loginInfo));

            XmlDocument doc = new XmlDocument();
            #region findbugs-HardcoreFix - backport to AisBackupService
            // With no resolver, loading does not fetch external resources such as DTDs.
            doc.XmlResolver = null;
            #endregion
            // The "global" prefix is bound to the empty namespace so that the XPath below can name
            // the unqualified DataArray and DataItem elements.
            var xmlnsMgr = new XmlNamespaceManager(doc.NameTable);
            xmlnsMgr.AddNamespace("global", "");
            xmlnsMgr.AddNamespace("valvivex", "http://cz.valvivex.com/");
            XmlElement dataArrayE = doc.CreateElement("DataArray"); // z xsi:type se stane valvivex:DataArray - http://cz.valvivex.com/DataArray
            // Each producer returns null when its source has nothing to offer; nulls are filtered
            // out before merging.
            var innerXmls = new Func<XmlElement>[]{
               () => GetSchedulledMessagesEbooking(datumOd, datumDo, loginInfo),
               () => GetSchedulledMessagesG2(datumOd, datumDo, loginInfo)};
            // The two sources run concurrently through PLINQ. The lock serializes appends to the
            // shared document, so items from the two sources can arrive in either order. An
            // exception from either source surfaces as an AggregateException.
            innerXmls.AsParallel()
               .Select(xmlFuture => xmlFuture()).Where(innerXml=>innerXml!=null)
               .ForAll(innerXml =>
               {
                   //1. pridame child z extern inner do ocekavane odpovedi
                   lock (doc)
                   {
                       // Both sources must share this shape: VirtualSmsList, then DataArray, then
                       // DataItem.
                       var items = innerXml.SelectNodes("valvivex:VirtualSmsList/global:DataArray/global:DataItem", xmlnsMgr);
                       foreach (XmlNode domItem in items)
                       {
                           // The nodes belong to each source's own document and must be imported
                           // before they can be appended here.
                           var importedItem = doc.ImportNode(domItem, true);
                           dataArrayE.AppendChild(importedItem);
                       }
                   }
               });

            //2. prekodujeme cele do finalni odpovedi
            XmlElement messageXml;
            // Serialization has to happen before doc.Load, because Load replaces the content of
            // doc, which owns dataArrayE.
            cz.valvivex.com.EBooking.VirtualSmsListDocument r = new VirtualSmsListDocument();
            r.VirtualSmsList = dataArrayE;
            using (var ms = new System.IO.MemoryStream())
            {
                new DataContractSerializer(r.GetType()).WriteObject(ms, r);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                doc.Load(ms);
                messageXml = doc.DocumentElement;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetSchedulledMessages|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), datumOd, datumDo, messageXml == null ? "" : messageXml.OuterXml));
            return messageXml;
        }

        private static string GetDeplyXmlPath()
        {
            // deploy.xml lives directly under the server root directory resolved from the
            // container.
            var valvivexRoot = new valvivex.lib.ValvivexContainer().Resolve<IValvivexServerConfig2>().ResolveValvivexServerRootDir();
            var deployXmlFilePath = System.IO.Path.Combine(valvivexRoot, "deploy.xml");
            return deployXmlFilePath;
        }

        /// <summary>
        /// Returns null when the version is missing or unparseable, or older than the minimum.
        /// Otherwise it parses both dates with the current culture, and a bad date throws
        /// FormatException.
        /// </summary>
        private static XmlElement GetSchedulledMessagesEbooking(string datumOd, string datumDo, ILoginInfo loginInfo)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetSchedulledMessagesEbooking|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), datumOd, datumDo, loginInfo));
            XmlElement schMessXml;
            Version eBookingServerVersion;
            if (TryGetEbookingServerVersion(out eBookingServerVersion))
            {
                if ((new Version(EBOOKING_SERVER_VERSION_SUPPORTING_GETSCHEDULLEDMESSAGES).CompareTo(eBookingServerVersion)) <= 0)
                {
                    var dOd = DateTime.Parse(datumOd);
                    var dDo = DateTime.Parse(datumDo);
                    // A new client and binding are built on every call, with the login info
                    // adapted to the client-side interface.
                    var eBookingCli = new EBookingCli(new LoginInfoClientSideAdaptor(loginInfo));
                    schMessXml = eBookingCli.GetSchedulledMessages(dOd, dDo);
                }
                else
                {
                    schMessXml = null;
                }
            }
            else
            {
                schMessXml = null;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetSchedulledMessagesEbooking|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), datumOd, datumDo, schMessXml == null ? "" : schMessXml.OuterXml));
            return schMessXml;
        }

        /// <summary>
        /// Nacteni deploy.xml do XmlElement objektu.
        /// </summary>
        private static XmlElement LoadDeployXml()
        {
            // The file is read again on every call. A missing or malformed file throws out of the
            // version check.
            var deplyFilePath = GetDeplyXmlPath();
            XmlDocument doc = new XmlDocument();
            #region findbugs-HardcoreFix - backport to AisBackupService
            doc.XmlResolver = null;
            #endregion
            doc.Load(deplyFilePath);
            return (XmlElement)doc.DocumentElement;
        }

        private static bool TryGetEbookingServerVersion(out Version eBookingServerVersion)
        {
            // The same product code must appear both as the product's code and as the code of its
            // s child.
            return TryGetServerVersion("{CF314AF7-682B-4C77-B164-6FB0080D2726}", out eBookingServerVersion);
        }

        private static bool TryGetServerVersion(string serverModulProductCode, out Version serverVersion)
        {
            //examples:
            // product[@productCode='{CF314AF7-682B-4C77-B164-6FB0080D2726}']/s[@pc='{CF314AF7-682B-4C77-B164-6FB0080D2726}']/@pv
            var doc = LoadDeployXml();
            // Selects the pv attribute of the s child whose pc equals the product code, under the
            // product with that productCode. If several match, the first one wins.
            string xpath = string.Format("/deploy/product[@productCode='{0}']/s[@pc='{0}']/@pv", serverModulProductCode);
            var node = doc.SelectSingleNode(xpath);
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                serverVersion = null;
                return false;
            }
            else
            {
                var strVersion = node.InnerText;
                // Version.TryParse needs two to four numeric parts: "1.1.950" parses, while "1"
                // fails and leaves serverVersion null.
                if (Version.TryParse(strVersion, out serverVersion))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads the AIS list on first use. ToDictionary throws if two entries share a Dbid.
        /// </summary>
        private bool aisListTryGetValue(Guid guid, out IDatabaseAisInfo aisConfig)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+aisListTryGetValue|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), guid));
            if (aisList == null)
            {
                var valvivexServerConfig = new valvivex.lib.ValvivexContainer().Resolve<IValvivexServerConfig2>();
                aisList = AisSubscribers.GetAisList(valvivexServerConfig).Select(entry => (IDatabaseAisInfo)entry).ToDictionary(entry => entry.Dbid);
            }
            var result = aisList.TryGetValue(guid, out aisConfig);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-aisListTryGetValue|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result, aisConfig));
            return result;
        }

        /// <summary>
        /// Returns null when the AIS id is not in the list. Otherwise it opens a connector for that
        /// AIS and disposes of it when done.
        /// </summary>
        private XmlElement GetSchedulledMessagesG2(string datumOd, string datumDo, ILoginInfo loginInfo)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetSchedulledMessagesG2|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), datumOd, datumDo, loginInfo));
            XmlElement schMessXml = null;
            try
            {
                IDatabaseAisInfo g2ConnCfg;
                if (aisListTryGetValue(loginInfo.AisDbId, out g2ConnCfg))
                {
                    using (var g2Connector = g2ConnectorFactory.CreateG2Interface(g2ConnCfg))
                    {
                        JObject json;
                        try
                        {
                            // Only this one AIS type supports the SmsObj call; any other type gets
                            // an empty JSON object and is traced.
                            if (g2Connector.AisType == "PCDOKTOR")
                            {
                                // The date strings go through unchanged, and the user id is sent
                                // as an invariant-culture string.
                                json = g2Connector.Invoke("SmsObj", new JObject(
                                    new JProperty("DATod", datumOd),
                                    new JProperty("DATdo", datumDo),
                                    new JProperty("ZAM", loginInfo.AisUserId.ToString(CultureInfo.InvariantCulture))
                                            ));
                            }
                            else
                            {
                                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SmsObj not implemented|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), g2Connector.AisType));
                                json = new JObject();
                            }
                        }
                        catch (InvalidOperationException ex)
                        {
                            //nenasel -> SELECT VALUE FROM * WHERE KEY = 'key' -> prazdny resultset je chybou
                            json = JObject.Parse("{}");
                            // Only InvalidOperationException is treated as an empty result; other
                            // exceptions reach the outer catch and are rethrown.
                            Trace.WriteLine(ex.ToString());
                        }
                        // The converted element becomes the VirtualSmsList of a fresh document.
                        var messageXml = JsonTodataArrayElement(json);
                        cz.valvivex.com.EBooking.VirtualSmsListDocument r = new VirtualSmsListDocument();
                        r.VirtualSmsList = messageXml;
                        using (var ms = new System.IO.MemoryStream())
                        {
                            // The round trip through DataContractSerializer gives this result the
                            // same VirtualSmsList/DataArray shape that the merge XPath in
                            // GetSchedulledMessages expects.
                            new DataContractSerializer(r.GetType()).WriteObject(ms, r);
                            ms.Seek(0, System.IO.SeekOrigin.Begin);
                            XmlDocument doc = new XmlDocument();
                            #region findbugs-HardcoreFix - backport to AisBackupService
                            doc.XmlResolver = null;
                            #endregion
                            doc.Load(ms);
                            schMessXml = doc.DocumentElement;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetSchedulledMessagesG2.EX|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex));
                // Rethrown after tracing, so the merge in GetSchedulledMessages fails too.
                throw;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetSchedulledMessagesG2|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schMessXml?.OuterXml));
            return schMessXml;
        }
    }
}
