/*
 * Streams table rows from an MSQL.ISqlClient in fixed-size batches while Mounter keeps the
 * database attached. Each overload is a lazy iterator, so nothing is attached or fetched until
 * enumeration starts. The database is detached when the loop ends or the enumerator is disposed.
 * One values array receives each row in turn and is yielded every time, and its final contents are
 * passed to NextV to request the next batch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
namespace ECommunicationSQLitePersistor
{
    public class PersistorTools
    {
        /// <summary>
        /// Switch named after the class in lower case; the default "1" enables tracing unless
        /// configuration overrides it.
        /// </summary>
        readonly static BooleanSwitch ssIntf = new BooleanSwitch(typeof(PersistorTools).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(PersistorTools).ToString(), "1");
        /// <summary>
        /// A batch shorter than 100 ends the read, and so does an empty reply from NextV. With 250
        /// rows: 100, 100, 50, stop. With exactly 200 rows the third call returns 0 rows and stops.
        /// </summary>
        public static IEnumerable<object[]> ReadTable(string _database, string _serverAddress, string tableName, string[] columns, MSQL.ISqlClient provider)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now.ToString("o")}|+ReadTable|{_database}|{_serverAddress}|{tableName}|{string.Join(",", columns)}");
            // The same array is reused for every row, so a caller that keeps rows must copy each
            // one before advancing.
            object[] values = new object[columns.Length];
            using (var m = new Mounter(provider, _database, _serverAddress))
            {
                object[,] bulk = (object[,])provider.NextVFirst(_database, tableName, columns, values, 100);
                if (bulk.GetLength(0) > 0)
                {
                    while (true)
                    {
                        for (int ri = 0; ri < bulk.GetLength(0); ri++)
                        {
                            for (int i = 0; i < values.Length; i++)
                            {
                                values[i] = bulk[ri, i];
                            }

                            yield return values;
                        }
                        if (bulk.GetLength(0) < 100) break;

                        // values still holds the last row of the previous batch when it is handed
                        // to the provider here.
                        bulk = (object[,])provider.NextV(_database, tableName, columns, values, 100);
                        if (bulk.GetLength(0) == 0) break;
                    }
                }
            }
            // Runs only if enumeration reaches the end; stopping early still detaches through
            // Dispose but skips this line.
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|{DateTime.Now.ToString("o")}|-ReadTable|{_database}|{_serverAddress}|{tableName}|{string.Join(",", columns)}");
        }

        /// <summary>
        /// Sizes one buffer to the column list and delegates to the index-aware overload.
        /// </summary>
        public static IEnumerable<object[]> ReadTable(string _database, string _serverAddress, string tableName, string[] columns, MSQL.ISqlClient provider, string[] index)
        {
            object[] values = new object[columns.Length];
            return ReadTable(_database, _serverAddress, tableName, columns, provider, index, values);
        }

        /// <summary>
        /// Same loop with 512-row batches, the index names passed to both provider calls, and no
        /// tracing. The caller's values array goes to NextVFirst as given and is then overwritten
        /// row by row, so its length must not exceed the batch's column count.
        /// </summary>
        public static IEnumerable<object[]> ReadTable(string _database, string _serverAddress, string tableName, string[] columns, MSQL.ISqlClient provider, string[] index, object[] values)
        {
            using (var m = new Mounter(provider, _database, _serverAddress))
            {
                object[,] bulk = (object[,])provider.NextVFirst(_database, tableName, columns, values, 512, index);
                if (bulk.GetLength(0) > 0)
                {
                    while (true)
                    {
                        for (int ri = 0; ri < bulk.GetLength(0); ri++)
                        {
                            for (int i = 0; i < values.Length; i++)
                            {
                                values[i] = bulk[ri, i];
                            }

                            yield return values;
                        }
                        if (bulk.GetLength(0) < 512) break;

                        bulk = (object[,])provider.NextV(_database, tableName, columns, values, 512, index);
                        if (bulk.GetLength(0) == 0) break;
                    }
                }
            }
        }
    }
}
