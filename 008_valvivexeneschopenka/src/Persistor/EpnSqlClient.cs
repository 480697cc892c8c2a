/*
 * Wraps an ISqlClient for the epn.pg schema. A caller first supplies a database id through
 * InitByAisId or InitByAisUrl, then calls Open, which attaches to an HTTPS endpoint built from the
 * server, port and id and checks the schema version in the manifest table. The record, table and
 * query methods work only after Open completes, and each one first passes checkConnect. Table
 * reads and SelectLimit fetch rows in pages of 512 and return them one row at a time as lazy
 * sequences. Close detaches and drops the client, and Open may then be called again without a new
 * init.
 */
using System;
using System.Collections.Generic;

using MSQL;

namespace valvivex.eneschopenka.Persistor
{
    public class EpnSqlClient
    {
        const string SCHEMANAME = "epn.pg";
        /// <summary>
        /// Compared with the manifest's schemaVersion value after both sides are trimmed and
        /// upper-cased.
        /// </summary>
        const string DBVERSION = "4";
        /// <summary>
        /// Page size for NextVFirst/NextV reads and for the limit clauses built in SelectLimit.
        /// </summary>
        const int bulkSize = 512;

        private Guid? dbid = null;
        private string serverName;
        private string serverPort;
        private ISqlClient msql=null;
        /// <summary>
        /// Progress flags: init sets initDone, Open sets attachDone right after Attach, and Open
        /// sets openDone only after the version check passes. checkConnect demands both attachDone
        /// and openDone.
        /// </summary>
        private bool initDone = false;
        private bool attachDone = false;
        private bool openDone = false;

        /// <summary>
        /// Pro init je potřeba identifikátor AISu v registru.
        /// </summary>
        public void InitByAisId(string dbId, string serverName, string serverPort)
        {
            // Guid.Parse throws FormatException for text that is not a GUID and
            // ArgumentNullException for null, and in both cases nothing is stored.
            Guid guidDbId = Guid.Parse(dbId);
            init(guidDbId, serverName, serverPort);
        }

        /// <summary>
        /// Both init paths end here. dbid is set before initDone, which is what lets Open read
        /// dbid.Value without a null check.
        /// </summary>
        private void init(Guid dbId, string serverName, string serverPort)
        {
            this.dbid = dbId;
            this.serverName = serverName;
            this.serverPort = serverPort;
            initDone = true;
        }

        /// <summary>
        /// Pro init je potřeba identifikace url aisu v CARE
        /// </summary>
        public void InitByAisUrl(string aisType, string aisUrl, string serverName, string serverPort)
        {
            // Resolves a new directory client from the container and points it at the same server
            // and port. It then looks up the system by type and URL, and only the returned dbid is
            // kept.
            raldezo.IClientDirect raldeZo = new valvivex.lib.ValvivexContainer().Resolve<raldezo.IClientDirect>();
            raldeZo.Init(serverName, serverPort);
            raldeZo.InitAis(aisType, aisUrl);
            System.Xml.XmlElement aisInfo;
            string ipsUrl;
            string ipsType;
            System.Guid dbid;
            if (raldeZo.AisGetInfoByUrl(out aisInfo, out ipsUrl, out ipsType, out dbid))
            {
                init(dbid, serverName, serverPort);
            }
            else
            {
                // A failed lookup leaves initDone false, so a later Open still throws.
                throw new ApplicationException("Selhalo zjištění dbid g2 systému.");
            }
        }

        public void Open()
        {
            if (!initDone)
            {
                throw new ApplicationException("Nebyl proveden init.");
            }
            // The id is written with format "N" (32 hex digits, no hyphens) as a path segment of
            // the service URL.
            string attachUrl = string.Format("https://{0}:{1}/a/{2}/ecommunication/ecommunication-1/msql.svc", serverName, serverPort, dbid.Value.ToString("N"));
            var cont = new valvivex.lib.ValvivexContainer();
            msql = cont.Resolve<ISqlClient>();
            msql.Attach(SCHEMANAME, attachUrl);
            // attachDone is set before the version check so that Close can still detach if
            // CheckDatabaseVersion throws. In that case openDone stays false and checkConnect
            // keeps refusing calls.
            attachDone = true;

            CheckDatabaseVersion();
            openDone = true;
        }
        public void Close()
        {
            // Does nothing unless a client is attached, so repeated calls and calls before Open
            // are harmless. initDone is kept, so Open can follow again.
            if (msql != null)
            {
                if (attachDone)
                {
                    msql.Detach(SCHEMANAME);
                    attachDone = false;
                    openDone = false;
                    msql = null;
                }
            }
        }

        #region Table operations
        internal void SetRecord(string table, string[] colNames, object[] values)
        {
            checkConnect();
            ISqlContract ii = msql;
            ii.Set(SCHEMANAME, table, colNames, values);
        }

        internal void GetRecord(string table, string[] colNames, object[] values)
        {
            checkConnect();
            ISqlContract ii = msql;
            // Get receives the array by ref. The caller sees results only through elements written
            // into the array it passed, because a replaced array would stay local to this method.
            ii.Get(SCHEMANAME, table, colNames, ref values);
        }

        internal void DeleteRecord(string table, string[] colNames, object[] values)
        {
            checkConnect();
            ISqlContract ii = msql;
            ii.Delete(SCHEMANAME, table, colNames, values);
        }

        internal IEnumerable<object[]> ReadTable(string table, string[] colNames, object[] values)
        {
            checkConnect();
            // ReadTable itself is not an iterator, so checkConnect runs at call time. The rows are
            // fetched only as the returned sequence is enumerated.
            return readTableWithoutVersion(table, colNames, values);
        }

        /// <summary>
        /// Pages through a table. NextVFirst returns up to 512 rows as a rows-by-columns array,
        /// each row is copied out and yielded, and NextV is asked for the next page until one comes
        /// back empty. It skips checkConnect so that CheckDatabaseVersion can use it before
        /// openDone is set.
        /// </summary>
        private IEnumerable<object[]> readTableWithoutVersion(string table, string[] colNames, object[] values)
        {
            ISqlContract fii = msql;
            object[,] bulk;

            bulk = (object[,])fii.NextVFirst(SCHEMANAME, table, colNames, values, bulkSize);
            if (bulk.GetLength(0) > 0)
            {
                do
                {
                    for (int ri = 0; ri < bulk.GetLength(0); ri++)
                    {
                        object[] arr = new object[bulk.GetLength(1)];
                        for (int i = 0; i < arr.Length; i++)
                        {
                            arr[i] = bulk[ri, i];
                            // Copies the row into the tail of values, so NextV is called with the
                            // last yielded row there. values must be at least as long as a row, or
                            // CopyTo throws.
                            arr.CopyTo(values, values.Length - arr.Length);
                        }
                        yield return arr;
                    }
                    bulk = (object[,])fii.NextV(SCHEMANAME, table, colNames, values, bulkSize);
                } while (bulk.GetLength(0) > 0);
            } //if bulk.length
        }
        #endregion

        #region Select Query
        /// <summary>
        /// Runs the query in pages by appending a limit clause and stops at the first empty page.
        /// For example, 1000 matching rows take three queries: limit 512 returns 512 rows, limit
        /// 512,512 returns 488, and limit 1024,512 returns none. As an iterator, it checks the
        /// connection only when enumeration starts.
        /// </summary>
        internal IEnumerable<object[]> SelectLimit(string table, string select, string[] sqlParams, object[] paramValues)
        {
            checkConnect();

            ISqlContract fii = msql;
            object[,] bulk;
            string sqlselect = "";
            // Starts at 0, so the second page asks for "limit 512,512"; each following page adds
            // 512 to the offset.
            int offset = 0;
            sqlselect = select + " limit " + bulkSize;
            bulk = (object[,])fii.Query(SCHEMANAME, sqlselect, sqlParams, paramValues);
            if (bulk.GetLength(0) > 0)
            {
                do
                {
                    for (int ri = 0; ri < bulk.GetLength(0); ri++)
                    {
                        object[] arr = new object[bulk.GetLength(1)];
                        for (int i = 0; i < arr.Length; i++)
                        {
                            arr[i] = bulk[ri, i];
                        }
                        yield return arr;
                    }
                    offset = offset + bulkSize;
                    sqlselect = select + " limit " + offset + "," + bulkSize;
                    bulk = (object[,])fii.Query(SCHEMANAME, sqlselect, sqlParams, paramValues);
                } while (bulk.GetLength(0) > 0);
            } //if bulk.length
        }

        /// <summary>
        /// Runs the query once and yields every returned row, with no paging. As an iterator, it
        /// checks the connection and queries only when enumeration starts.
        /// </summary>
        internal IEnumerable<object[]> Select(string table, string select, string[] sqlParams, object[] paramValues)
        {
            checkConnect();

            ISqlContract fii = msql;
            object[,] bulk;
            bulk = (object[,])fii.Query(SCHEMANAME, select, sqlParams, paramValues);
            if (bulk.GetLength(0) > 0)
            {
                for (int ri = 0; ri < bulk.GetLength(0); ri++)
                {
                    object[] arr = new object[bulk.GetLength(1)];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        arr[i] = bulk[ri, i];
                    }
                    yield return arr;
                }
            }
        }
        #endregion Select Query

        #region meta

        /// <summary>
        /// Ověří, že verze EPN je stejně jako ta co tuto aplikaci nasazuje.
        /// </summary>
        private void CheckDatabaseVersion()
        {
            try
            {
                if (msql == null)
                {
                    throw new NullReferenceException("Není nakonektována databáze, CheckDatabaseVersion.");
                }
                // Reads the property and value columns of the manifest table. The two-slot values
                // array below matches those two columns.
                string[] columns = { DataTableManifest.property.ToString(), DataTableManifest.value.ToString() };
                bool propFound = false;
                // Uses readTableWithoutVersion because Open calls this before openDone is set,
                // when ReadTable's checkConnect would throw.
                foreach (object[] arr in this.readTableWithoutVersion(DataTables.manifest.ToString(), columns, new object[2]))
                {
                    // Property names match case-insensitively. Every schemaVersion row is checked
                    // and the first mismatch throws; for example, a stored " 4 " trims to "4" and
                    // passes.
                    if (arr[0].ToString().ToUpper() == "schemaVersion".ToUpper())
                    {
                        propFound = true;
                        string actVer = arr[1].ToString().ToUpper().Trim();
                        string expVer = DBVERSION.ToUpper().Trim();
                        if (actVer != expVer)
                        {
                            throw new InvalidOperationException(
                                string.Format(
                                    "The database '{0}' is not up-to-date. Its version is '{1}', but required version is '{2}'.",
                                    SCHEMANAME, actVer, expVer));
                        }
                    }
                }
                // An empty manifest, or one without this row, also makes Open fail.
                if (!propFound)
                {
                    throw new InvalidOperationException(string.Format("V manifestu databáze {0} chybí řádek schemaVersion.", SCHEMANAME));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion meta

        #region Private methods
        /// <summary>
        /// The checks run in this order, so a client that was never opened reports the open message
        /// before the null check is reached.
        /// </summary>
        private void checkConnect()
        {
            if (!attachDone)
            {
                throw new ApplicationException("Nebyl proveden open.");
            }
            if (!openDone)
            {
                throw new ApplicationException("Nebyl dokončen open.");
            }
            if (msql == null)
            {
                throw new NullReferenceException("EpnSqlClient objekt msql je null.");
            }
        }
        #endregion private methods

    }
}
