/*
 * Forwards every service call to a wrapped IntegrationService and keeps a bounded map from a
 * prac+pac key to the last patient status name seen. GetPatient and EnrollPatient refill the map
 * after their inner call, AssignPatient and DeletePatient drop the key after theirs, and
 * TryGetPatientStatus is the only reader. A dictionary gives lookup by key while a linked list
 * keeps recency order, newest at the front. Both structures change together under one lock.
 * Entries older than ten minutes count as missing, and storing past 1000 entries evicts from the
 * list tail.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.eneschopenka.etransaction.gui;
using valvivex.etransaction.MEDEVIO;

using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.Xml;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Obálka kolem IntegrationService, která udržuje cache posledního názvu stavu pacienta
    /// podle vstupů prac+pac. Cache se aktualizuje z GetPatientOutputWrapper.Status
    /// a invaliduje při operacích AssignPatient a DeletePatient.
    /// </summary>
    public class IntegrationServiceCached : EnrollPatientWindowModel.IIntegrationServiceCache,
                                            EnrollUserAndWorkspaceWindowModel.IIntegrationService,
                                            InviteUserWindowModel.IIntegrationService,
                                            EnrollPatientWindowModel.IIntegrationService,
                                            MedevioHttpServer.IIntegrationService,
                                            SyncDiffPatientWindowModel.ISyncDiffIntegrationService
    {
        /// <summary>
        /// Upper bound on entries; the 1001st distinct key stored pushes out the list tail, the
        /// entry least recently stored or read.
        /// </summary>
        private const int CACHE_CAPACITY = 1000;
        /// <summary>
        /// Checked only on read in TryGetPatientStatus; an expired entry stays in memory until it
        /// is read, overwritten or evicted.
        /// </summary>
        private static readonly TimeSpan CACHE_ENTRY_MAX_AGE = TimeSpan.FromMinutes(10);

        /// <summary>
        /// One cache record; Key is kept so that eviction from the list tail can also remove the
        /// matching dictionary entry.
        /// </summary>
        private class CacheEntry
        {
            public CacheEntry(string key, string status, DateTime storedAt)
            {
                this.Key = key;
                this.Status = status;
                this.StoredAt = storedAt;
            }

            public string Key { get; private set; }
            public string Status { get; private set; }
            public DateTime StoredAt { get; private set; }
        }

        /// <summary>
        /// Every call ends up on this wrapped service; no service method here answers from the
        /// cache instead of calling it.
        /// </summary>
        private readonly IntegrationService inner;
        /// <summary>
        /// Maps a key to its list node, so a hit can be moved to the front without searching the
        /// list. The comparer lets keys that differ only in letter case share one entry, e.g. "A|x"
        /// and "a|X".
        /// </summary>
        private readonly Dictionary<string, LinkedListNode<CacheEntry>> cache = new Dictionary<string, LinkedListNode<CacheEntry>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// First is the most recently stored or read entry and Last the next to be evicted; it
        /// holds exactly the nodes that cache points to.
        /// </summary>
        private readonly LinkedList<CacheEntry> cacheLruOrder = new LinkedList<CacheEntry>();
        /// <summary>
        /// Guards both cache and cacheLruOrder; every read or change of either happens inside a
        /// lock on this object.
        /// </summary>
        private readonly object syncRoot = new object();

        public IntegrationServiceCached(IntegrationService inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// A null prac or pac formats as an empty string, so BuildKey(null, "7") gives "|7".
        /// </summary>
        private static string BuildKey(string prac, string pac)
        {
            return String.Format("{0}|{1}", prac, pac);
        }

        /// <summary>Thread-safe pokus o vyzvednutí názvu stavu pacienta. Vrací false pokud entry neexistuje nebo je starší než CACHE_ENTRY_MAX_AGE. Při expiraci entry promine cache.</summary>
        public bool TryGetPatientStatus(string prac, string pac, out string status)
        {
            bool found = false;
            status = null;

            lock (syncRoot)
            {
                LinkedListNode<CacheEntry> node;
                if (cache.TryGetValue(BuildKey(prac, pac), out node))
                {
                    // Uses the local clock. An entry stored at 10:00 is still returned at exactly
                    // 10:10, because the comparison is <=, and is removed by any later read.
                    if (DateTime.Now.Subtract(node.Value.StoredAt) <= CACHE_ENTRY_MAX_AGE)
                    {
                        // premístím do čela (nejnovější)
                        cacheLruOrder.Remove(node);
                        // Moving each hit to the front keeps a frequently read key away from
                        // eviction.
                        cacheLruOrder.AddFirst(node);
                        status = node.Value.Status;
                        found = true;
                    }
                    else
                    {
                        // entry je expirovaná
                        this.RemoveNode(node);
                    }
                }
            }

            return found;
        }

        /// <summary>Uloží (nebo aktualizuje) entry pro daný prac+pac. Při překročení CACHE_CAPACITY se odstraní nejstarší().</summary>
        private void StorePatientStatus(string prac, string pac, GetPatientOutputWrapper result)
        {
            // A missing result, one carrying an Exception or one with no Status returns here and
            // leaves any earlier entry for the key untouched rather than clearing it.
            if (result == null || result.Exception != null || result.Status == null)
            {
                return;
            }

            lock (syncRoot)
            {
                string key = BuildKey(prac, pac);

                // existující entry pro stejný key odstraním (aktualizace)
                LinkedListNode<CacheEntry> existing;
                if (cache.TryGetValue(key, out existing))
                {
                    // Removing first keeps the count unchanged on an update and gives the key a
                    // fresh timestamp at the front.
                    RemoveNode(existing);
                }

                var node = cacheLruOrder.AddFirst(new CacheEntry(key, result.Status, DateTime.Now));
                cache[key] = node;

                // Each call adds one entry, so this loop removes at most one node, e.g. a count of
                // 1001 drops back to 1000.
                while (cacheLruOrder.Count > CACHE_CAPACITY)
                {
                    RemoveNode(cacheLruOrder.Last);
                }
            }
        }

        // Helper pro synchronní odstranění entry z obou datových struktur
        private void RemoveNode(LinkedListNode<CacheEntry> node)
        {
            // Callers must already hold syncRoot, since this helper takes no lock of its own.
            cache.Remove(node.Value.Key);
            cacheLruOrder.Remove(node);
        }

        /// <summary>Odstraní entry pro daný prac+pac po provedeni operace, ktera mohla zmenit stav pacienta (deleted stav)</summary>
        private void RemoveCachedPatientStatus(string prac, string pac)
        {
            lock (syncRoot)
            {
                LinkedListNode<CacheEntry> node;
                if (cache.TryGetValue(BuildKey(prac, pac), out node))
                {
                    RemoveNode(node);
                }
            }
        }

        // ==================== Methody s cache logikou ====================

        public GetPatientOutputWrapper GetPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            // The inner request runs outside the lock, so a slow call does not block cache
            // readers; only storing the result takes the lock.
            GetPatientOutputWrapper result = inner.GetPatient(hwnd, integracion, prac, zam, pac, patientJson);
            this.StorePatientStatus(prac, pac, result);
            return result;
        }

        public EnrollPatientOutputWrapper EnrollPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            EnrollPatientOutputWrapper result = inner.EnrollPatient(hwnd, integracion, prac, zam, pac, patientJson);
            // The enroll result goes through the same store, so a successful enrollment replaces
            // the cached status for prac+pac.
            this.StorePatientStatus(prac, pac, result);
            return result;
        }

        public EnrollPatientOutputWrapper CreatePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            // Create and update leave the cache alone; a status cached earlier for the same key
            // stays until it expires, is replaced or is removed.
            return inner.CreatePatient(hwnd, integracion, prac, zam, pac, patientJson);
        }

        public EnrollPatientOutputWrapper UpdatePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            return inner.UpdatePatient(hwnd, integracion, prac, zam, pac, patientJson);
        }

        public AssignPatientOutputWrapper AssignPatient(int hwnd, string integracion, string prac, string zam, string pac, string id)
        {
            // The key is dropped whatever the inner call returned, so even a failed assignment
            // makes the next status read miss.
            AssignPatientOutputWrapper result = inner.AssignPatient(hwnd, integracion, prac, zam, pac, id);
            // stav se mohl změnit -> starý status musím odstranit
            this.RemoveCachedPatientStatus(prac, pac);
            return result;
        }

        public BaseWrapper DeletePatient(int hwnd, string integracion, string prac, string zam, string pac)
        {
            // As with AssignPatient, removal does not depend on the result of the inner call.
            BaseWrapper result = inner.DeletePatient(hwnd, integracion, prac, zam, pac);
            // stav se mohl změnit -> starý status musím odstranit
            this.RemoveCachedPatientStatus(prac, pac);
            return result;
        }

        // ==================== Pass-through delegace (IIntegrationService) ====================

        public BaseWrapper ActivateDemo(int hwnd, string integracion, string prac, string zam)
        {
            // Calls from here on are forwarded unchanged and neither read nor change the cache.
            return inner.ActivateDemo(hwnd, integracion, prac, zam);
        }

        public DeleteEreceptOutputWrapper DeleteErecept(int hwnd, string integracion, string prac, string zam, string pac, string ereceptId)
        {
            return inner.DeleteErecept(hwnd, integracion, prac, zam, pac, ereceptId);
        }

        public DetailCaseOutputWrapper DetailCase(int hwnd, string integracion, string prac, string zam, string caseId)
        {
            return inner.DetailCase(hwnd, integracion, prac, zam, caseId);
        }

        public EnrollUserAndWorkspaceOutputWrapper EnrollUserAndWorkspace(int hwnd, string integracion, string prac, string zam, JObject userJson, bool clearCache)
        {
            return inner.EnrollUserAndWorkspace(hwnd, integracion, prac, zam, userJson, clearCache);
        }

        public EnrollUserAndWorkspaceOutputWrapper AssignWorkplace(int hwnd, string integracion, string prac, string zam, string workplaceId)
        {
            return inner.AssignWorkplace(hwnd, integracion, prac, zam, workplaceId);
        }

        public FinishCaseOutputWrapper FinishCase(int hwnd, string integracion, string prac, string zam, string caseId)
        {
            return inner.FinishCase(hwnd, integracion, prac, zam, caseId);
        }

        public GetDoctorOutputWrapper GetDoctor(int hwnd, string integracion, string prac, string zam, JObject userJson)
        {
            return inner.GetDoctor(hwnd, integracion, prac, zam, userJson);
        }

        public IObservable<string> GetDoctorAsync(int hwnd, string integracion, string prac, string zam, JObject userJson)
        {
            return inner.GetDoctorAsync(hwnd, integracion, prac, zam, userJson);
        }

        public IObservable<string> GetPatientAsync(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            // The asynchronous patient query does not feed the cache; only the synchronous
            // GetPatient stores a status.
            return inner.GetPatientAsync(hwnd, integracion, prac, zam, pac, patientJson);
        }

        public GetPatientMapOutputWrapper GetPatientMap(int hwnd, string integracion, string prac, string zam, string[] pacs)
        {
            return inner.GetPatientMap(hwnd, integracion, prac, zam, pacs);
        }

        public IObservable<string> GetPatientMapAsync(int hwnd, string integracion, string prac, string zam, string[] pacs)
        {
            return inner.GetPatientMapAsync(hwnd, integracion, prac, zam, pacs);
        }

        public GetPatientRmapOutputWrapper GetPatientRmap(int hwnd, string integracion, string prac, string zam, string[] patientIds)
        {
            return inner.GetPatientRmap(hwnd, integracion, prac, zam, patientIds);
        }

        public IObservable<string> GetPatientRmapAsync(int hwnd, string integracion, string prac, string zam, string[] patientIds)
        {
            return inner.GetPatientRmapAsync(hwnd, integracion, prac, zam, patientIds);
        }

        public GetPatientsImportStatusOutputWrapper GetPatientsImportStatus(int hwnd, string integracion, string prac, string zam, string importRequestId)
        {
            return inner.GetPatientsImportStatus(hwnd, integracion, prac, zam, importRequestId);
        }

        public GetUserInvitationProposalOutputWrapper GetUserInvitationProposal(int hwnd, string integracion, string prac, string zam, string izam)
        {
            return inner.GetUserInvitationProposal(hwnd, integracion, prac, zam, izam);
        }

        public ImportPatientsOutputWrapper ImportPatients(int hwnd, string integracion, string prac, string zam, bool sendEmailInvitation, string patientRange, string importRequestId, JObject userJson)
        {
            return inner.ImportPatients(hwnd, integracion, prac, zam, sendEmailInvitation, patientRange, importRequestId, userJson);
        }

        public BaseWrapper InvitePatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson)
        {
            return inner.InvitePatient(hwnd, integracion, prac, zam, pac, patientJson);
        }

        public OpenCalendarOutputWrapper OpenKalendar(int hwnd, string integracion, string prac, string zam, string pac, string datetime, string calenId, string appoinId, string activity)
        {
            return inner.OpenKalendar(hwnd, integracion, prac, zam, pac, datetime, calenId, appoinId, activity);
        }

        public BaseWrapper PopAsyncResult(string asynckey)
        {
            return inner.PopAsyncResult(asynckey);
        }

        public EnrollUserAndWorkspaceOutputWrapper RemoveUser(int hwnd, string integracion, string prac, string zam, string tokenHash, string selectedZam)
        {
            return inner.RemoveUser(hwnd, integracion, prac, zam, tokenHash, selectedZam);
        }

        public EnrollUserAndWorkspaceOutputWrapper SendUserInvitation(int hwnd, string integracion, string prac, string zam, string salutationBefore, string firstName, string lastName, string salutationAfter, string email, string invitedZam)
        {
            return inner.SendUserInvitation(hwnd, integracion, prac, zam, salutationBefore, firstName, lastName, salutationAfter, email, invitedZam);
        }

        public BaseWrapper SetAutoUpdate(int hwnd, string integracion, string prac, string zam, bool value)
        {
            return inner.SetAutoUpdate(hwnd, integracion, prac, zam, value);
        }

        public EnrollUserAndWorkspaceOutputWrapper SetUserApicode(int hwnd, string integracion, string prac, string zam, string apiCode)
        {
            return inner.SetUserApicode(hwnd, integracion, prac, zam, apiCode);
        }

        public BaseWrapper SyncDiffPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientFields)
        {
            return inner.SyncDiffPatient(hwnd, integracion, prac, zam, pac, patientFields);
        }

        public BaseWrapper UndeletePatient(int hwnd, string integracion, string prac, string zam, string pac, string id)
        {
            // Unlike DeletePatient, undeleting does not remove any cached status for prac+pac.
            return inner.UndeletePatient(hwnd, integracion, prac, zam, pac, id);
        }

        public UploadFileOutputWrapper UploadFile(int hwnd, string integracion, string prac, string zam, string pac, string fileName, string uploadFileContent)
        {
            return inner.UploadFile(hwnd, integracion, prac, zam, pac, fileName, uploadFileContent);
        }

        public XmlDocument UpgradePostgres()
        {
            // The two upgrade calls take no window or practice arguments and return XML rather
            // than a wrapper.
            return inner.UpgradePostgres();
        }

        public XmlDocument UpgradePostgresStatus()
        {
            return inner.UpgradePostgresStatus();
        }
    }
}
