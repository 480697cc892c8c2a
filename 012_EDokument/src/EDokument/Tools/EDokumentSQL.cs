using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.Security.Cryptography;

using MSQL;
using EDokument.Tools;
using EDokument.Tools.Exceptions;


namespace EDokument.Tools
{
    /// <summary>
    /// Uchovává data v databázi a eviduje klinické dokumenty
    /// </summary>
    class EDokumentSQL
    {
        /// <summary>
        /// File name passed to Attach, Detach and every Set, Get, Delete and Query call; all
        /// records of this class live in this one database.
        /// </summary>
        private const string DBNAME = "eparafa.pg";
        //Tato hodnota indikuje verzi datového modelu této aplikace.
        //Verze musí odpovídat verzi v manifestu databáze.
        private const string DBVERSION = "1";

        private ISqlClient db = null;

        /// <summary>
        /// Maps a stored doctype code (VY, LZ, VL, LV) to its Czech display name. Matching is exact
        /// and case-sensitive; an unknown code or null yields an empty string rather than an
        /// exception.
        /// </summary>
        internal static string EnumDocTypeToString(string enumDocType)
        {
            string retVal = "";

            if (enumDocType == EnumDocType.VY.ToString())
            {
                retVal = "Dekurz";
            }
            else if (enumDocType == EnumDocType.LZ.ToString())
            {
                retVal = "Zpráva";
            }
            else if (enumDocType == EnumDocType.VL.ToString())
            {
                retVal = "Výměnný list";
            }
            else if (enumDocType == EnumDocType.LV.ToString())
            {
                retVal = "Konzilium";
            }
            
            return retVal;
        }

        /// <summary>
        /// Reverse of EnumDocTypeToString, but case-insensitive and trimmed. Any unrecognised name
        /// falls back to VY, so a typo silently becomes a progress note. A null argument throws on
        /// Trim.
        /// </summary>
        internal static EnumDocType StringDocTypeToEnum(string stringDocType)
        {
            // ToUpper uses the current culture; the literals below contain Czech capitals (Á, Ý,
            // Ě), so the comparison relies on that culture mapping them.
            stringDocType = stringDocType.Trim().ToUpper();

            EnumDocType retVal = EnumDocType.VY;

            if (stringDocType == "DEKURZ")
            {
                retVal = EnumDocType.VY;
            }
            else if (stringDocType == "ZPRÁVA")
            {
                retVal = EnumDocType.LZ;
            }
            else if (stringDocType == "VÝMĚNNÝ LIST")
            {
                retVal = EnumDocType.VL;
            }
            else if(stringDocType == "KONZILIUM")
            {
                retVal = EnumDocType.LV;
            }

            return retVal;
        }



        /// <summary>
        /// Nakonektuje databází se specifikovanou adresou serveru.
        /// </summary>
        /// <param name="serverAddress">adressa serveru, TCP:IP|Name</param>
        internal void Open(string serverAddress)
        {
            TraceHelper.WriteLine(this, "+", "Open", serverAddress);

            // The client is created fresh on every Open; an existing connection in this.db is
            // replaced without being detached.
            ISqlClient sql = createDb();

            sql.Attach(DBNAME, serverAddress);
            // db is assigned before the version check because CheckDatabaseVersion reads through
            // this.db. If the check throws, db stays set and IsConnected reports true for a
            // database with the wrong schema.
            this.db = sql;

            CheckDatabaseVersion();

            TraceHelper.WriteLine(this, "-", "Open");
        }


        /// <summary>
        /// Loads the SQL client by strong-named assembly and creates it by reflection, so this
        /// library does not need to reference the implementation at compile time. The instance must
        /// implement ISqlClient or the cast throws.
        /// </summary>
        private static ISqlClient createDb()
        {
            Assembly assemblyMSQL = Assembly.Load("msqlcnet, PublicKeyToken=78e00a37dbb6a03f");
            // Assembly.Load throws rather than returning null when the assembly cannot be found,
            // so this branch only guards the contract.
            if (assemblyMSQL == null)
            {
                throw new InvalidOperationException("Nepodařilo se zavést knihovnu msqlcnet.");
            }

            return (ISqlClient) assemblyMSQL.CreateInstance("MSQL.SqlClientSharp", false, BindingFlags.Instance | BindingFlags.Public, null, new object[0], CultureInfo.CurrentCulture, null);
        }


        /// <summary>
        /// Odpoji se od databáze.
        /// </summary>
        internal void Close()
        {
            TraceHelper.WriteLine(this, "+", "Close");

            // Safe to call repeatedly or before Open; a second call does nothing because db is
            // cleared.
            if (this.db != null)
            {
                this.db.Detach(DBNAME);
                this.db = null;
            }

            TraceHelper.WriteLine(this, "-", "Close");
        }


        /// <summary>
        /// Put record to persistent collections on the disc.
        /// It's possible to put multiple records at once:
        /// SetRecord(table, new string[] {"occHex"}, 
        ///           new string[] {"ahoj"});
        /// SetRecord(table, new string[] {"occHex"}, 
        ///           new string[] {"ahoj1", "ahoj2", "ahoj3", "ahoj4", "ahoj5"});
        /// Accepts any type of data being convertible to string
        /// Supports record overriding, e.g.: SetRecord(table, new string[] {"occHex"}, 
        ///                              new string[] {"ahoj1,"ahoj2,"ahoj3,"ahoj4,"ahoj5"});
        ///                    SetRecord(table, new string[] {"occHex"}, new string[] {"nahoj" });
        /// because the value is overwritten.
        /// </summary>
        /// <param name="table">name of the table to use</param>
        /// <param name="colNames">list of col names to be set</param>
        /// <param name="values">list of values to be set, the values are put 
        /// coresponding to cols in colNames list</param>
        internal void SetRecord(string table, string[] colNames, object[] values)
        {
            // Each logged value is cut to its first 20 characters (e.g. a 40-character thumbprint
            // shows only 20), which keeps certificate and CRL blobs out of the trace. The same
            // pattern is used by every data method below.
            TraceHelper.WriteLine(this, "+", "SetRecord", string.Format("{0}|{1}|{2}", table, string.Join("^", colNames),
                                                                        string.Join("^", Array.ConvertAll(values, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));

            // When not connected, writes, reads and deletes are silently skipped instead of
            // failing; callers that need the data must check IsConnected.
            if (this.db != null)
            {
                this.db.Set(DBNAME, table, colNames, values);
            }

            TraceHelper.WriteLine(this, "-", "SetRecord");
        }
        /// <summary>
        /// Retrieves data from persistent table with the specified criteria(s).
        /// Matching row data is inserted into the array holding current row values.
        /// </summary>
        /// <param name="table">table to use</param>
        /// <param name="colNames">colnames</param>
        /// <param name="values">values used to match against colNames, upon return the current values are set</param>
        internal void GetRecord(string table, string[] colNames, ref object[] values)
        {
            TraceHelper.WriteLine(this, "+", "GetRecord", string.Format("{0}|{1}|{2}", table, string.Join("^", colNames),
                                                                        string.Join("^", Array.ConvertAll(values, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));

            if (this.db != null)
            {
                // values serves both as the match criteria and as the output; when not connected
                // it is left unchanged.
                this.db.Get(DBNAME, table, colNames, ref values);
            }

            TraceHelper.WriteLine(this, "-", "GetRecord", string.Format("{0}", string.Join("^", Array.ConvertAll(values, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));
        }

        
        /// <summary>
        /// Deletes record from persistent collections on the disc
        /// </summary>
        /// <param name="table">table to use</param>
        /// <param name="colNames">colnames to match for deletion</param>
        /// <param name="values">values matching colnames</param>
        internal void DeleteRecord(string table, string[] colNames, object[] values)
        {
            TraceHelper.WriteLine(this, "+", "DeleteRecord", string.Format("{0}|{1}|{2}", table, string.Join("^", colNames),
                                                                           string.Join("^", Array.ConvertAll(values, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));

            if (this.db != null)
            {
                this.db.Delete(DBNAME, table, colNames, values);
            }

            TraceHelper.WriteLine(this, "-", "DeleteRecord");
        }


        /// <summary>
        /// A helper function for reading a selected table in an iterative way
        /// </summary>
        /// <param name="table">table name</param>
        /// <param name="colNames">columns</param>
        internal IEnumerable<object[]> ReadTable(string table, string[] colNames, object[] values)
        {
            // This method is an iterator, so nothing here, including the trace line, runs until
            // the caller starts enumerating.
            TraceHelper.WriteLine(this, "+", "ReadTable", string.Format("{0}|{1}|{2}", table, string.Join("^", colNames),
                                                                                   string.Join("^", Array.ConvertAll(values, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));

            if (this.db != null)
            {
                // Rows are fetched bulkSize at a time; an empty first page ends enumeration
                // immediately.
                object[,] vals = (object[,])this.db.NextVFirst(DBNAME, table, colNames, values, bulkSize);
                while (vals.GetLength(0) > 0)
                {
                    for (int i = 0; i < vals.GetLength(0); i++)
                    {
                        object[] val = new object[vals.GetLength(1)];
                        for (int k = 0; k < val.Length; k++)
                        {
                            val[k] = vals[i, k];
                            // Copies the current row into the tail of values, which NextV then
                            // receives as the position to continue from. values must be at least
                            // as long as a row or CopyTo throws.
                            val.CopyTo(values, values.Length - val.Length);
                        }
                        yield return val;
                    }
                    // The next page is requested with the last returned row in values, so a caller
                    // that modifies the yielded array's source values changes where paging
                    // resumes.
                    vals = (object[,])this.db.NextV(DBNAME, table, colNames, values, bulkSize);
                }
                vals = null;
            }
        }

        /// <summary>
        /// Page size for ReadTable and QueryLimit; with 512, QueryLimit asks for rows 0-511, then
        /// "limit 512,512", "limit 1024,512", and so on.
        /// </summary>
        private int bulkSize = 512;

        /// <summary>
        /// A helper function for reading a selected table in an iterative way,
        /// and capable of returning the selected query identified by SELECT
        /// </summary>
        /// <param name="select">SELECT sql query to use</param>
        
        internal IEnumerable<object[]> QueryLimit(string select, string[] sqlParams, object[] paramValues)
        {
            TraceHelper.WriteLine(this, "+", "QueryLimit", string.Format("{0}|{1}|{2}", select, string.Join("^", sqlParams),
                                                                          string.Join("^", Array.ConvertAll(paramValues, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));

            if (this.db != null)
            {
                string query = "";
                int limit = 0;

                // The limit clause is appended as text, so select must not already end with its
                // own limit or order-dependent clause after it.
                query = select + " limit " + bulkSize;
                object[,] vals = (object[,])this.db.Query(DBNAME, query, sqlParams, paramValues);
                // An empty first page skips the loop; otherwise paging continues until a page
                // comes back empty, costing one extra query at the end.
                if (vals.GetLength(0) > 0)
                {
                    //je treba nacist dalsi dokument ?
                    do
                    {
                        for (int i = 0; i < vals.GetLength(0); i++)
                        {
                            object[] val = new object[vals.GetLength(1)];
                            for (int k = 0; k < val.Length; k++)
                            {
                                val[k] = vals[i, k];
                            }
                            yield return val;
                        }
                        limit += bulkSize;
                        // MySQL-style "limit offset,count". Without a stable ORDER BY in select,
                        // rows can repeat or be skipped between pages.
                        query = select + " limit " + limit + "," + bulkSize;
                        vals = (object[,])this.db.Query(DBNAME, query, sqlParams, paramValues);
                    } while (vals.GetLength(0) > 0);
                }
                vals = null;
            }
        }


        /// <summary>
        /// A helper function for reading a selected table in an iterative way,
        /// and capable of returning the selected query identified by SELECT
        /// </summary>
        /// <param name="select">SELECT sql query to use</param>
        /// <param name="sqlParams">params</param>
        /// <param name="paramValues">param values</param>
        ///        
        internal IEnumerable<object[]> Query(string select, string[] sqlParams, object[] paramValues)
        {
            TraceHelper.WriteLine(this, "+", "Query", string.Format("{0}|{1}|{2}", select, string.Join("^", sqlParams),
                                                                    string.Join("^", Array.ConvertAll(paramValues, (o => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd())))));
            
            if (this.db != null)
            {
                // Unlike QueryLimit, the whole result is fetched in one call with no paging.
                object[,] vals = (object[,])this.db.Query(DBNAME, select, sqlParams, paramValues);
                if (vals.GetLength(0) > 0)
                {
                    for (int i = 0; i < vals.GetLength(0); i++)
                    {
                        object[] val = new object[vals.GetLength(1)];
                        for (int k = 0; k < val.Length; k++)
                        {
                            val[k] = vals[i, k];
                        }
                        yield return val;
                    }
                }
                vals = null;
            }
        }


        /// <summary>
        /// Indikuje, zda je nakonektován databázový server.
        /// </summary>
        internal Boolean IsConnected
        {
            // IsConnected only reflects whether Open succeeded in assigning a client; it does not
            // test the server link.
            get
            {
                Boolean retVal = false;

                if (this.db != null)
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
                TraceHelper.WriteLine(this, "-", "get_IsConnected", string.Format("{0}", retVal));

                return retVal;
            }
        }


        internal void CheckLengthColumn(string table, string[] columns, object[] values)
        {
            TraceHelper.WriteLine(this, "+", "CheckLengthColumn", string.Format("{0}|{1}|{2}", table, string.Join("^", columns),
                string.Join("^", Array.ConvertAll(values, (o) => string.Format("{0}", o).PadRight(20).Substring(0, 20).TrimEnd()))));

            Int32 index = 0;

            foreach (string column in columns)
            {
                Int32 typ = -1;

                // Column names are resolved against the enum of the matching table; a name not in
                // that enum makes Enum.Parse throw. Tables other than these three are skipped, and
                // their columns do not advance index.
                if (EnumTable.booksignedpdf.ToString() == table)
                {
                    typ = (Int32)(EnumBookSignedPDF)Enum.Parse(typeof(EnumBookSignedPDF), column, true);
                }
                else if (EnumTable.certificate.ToString() == table)
                {
                    typ = (Int32)(EnumCertificate)Enum.Parse(typeof(EnumCertificate), column, true);
                }
                else if (EnumTable.crl.ToString() == table)
                {
                    typ = (Int32)(EnumCRL)Enum.Parse(typeof(EnumCRL), column, true);
                }
                else
                {
                    continue;
                }
                    
                // Ordinal 0 (guid in every table) is excluded. values[index] must not be null or
                // GetType throws.
                if (typ > 0)
                {
                    Boolean isString = values[index].GetType().Name.ToUpper() == "STRING";
                }
                index++;
            }

            TraceHelper.WriteLine(this, "-", "CheckLengthColumn");
        }
        

        /// <summary>
        /// Called from Open; fails with an exception both when the manifest has no schemaVersion
        /// row and when its value differs from DBVERSION.
        /// </summary>
        internal void CheckDatabaseVersion()
        {
            TraceHelper.WriteLine(this, "+", "CheckDatabaseVersion");

            // kontrola, zda je verze databaze správná
            if (this.db == null)
            {
                throw new NullReferenceException("Není nakonektována databáze, CheckDatabaseVersion.");
            }


            string[] cols = new string[] { EnumManifest.property.ToString(), EnumManifest.value.ToString() };
            Boolean database_version_ok = false;

            // A two-element buffer matches the two columns read, property and value, which
            // ReadTable overwrites with each row's position.
            foreach (object[] val in this.ReadTable(EnumTable.manifest.ToString(), cols, new object[2]))
            {
                // Property names are compared case-insensitively. Every schemaVersion row is
                // checked, so one wrong duplicate is enough to fail.
                if (val[0].ToString().ToUpper() == "schemaVersion".ToUpper())
                {
                    database_version_ok = true;

                    // Version comparison is trimmed and case-insensitive, e.g. " 1 " in the
                    // manifest matches "1".
                    string database_version_found = val[1].ToString().ToUpper().Trim();
                    string database_version_expected = DBVERSION.ToUpper().Trim();
                    if (database_version_found != database_version_expected)
                    {
                        // Error, unexpected version, do not use this databse
                        throw new InvalidOperationException(String.Format("The database '{0}' is not up-to-date. Its version is '{1}', but required version is '{2}'.", DBNAME, database_version_found, database_version_expected));
                    }
                }
            }

            if (database_version_ok == false)
            {
                // error, there must always be the schemaVersion property in the manifest
                throw new InvalidOperationException(String.Format("V manifestu databáze {0} chybí řádek schemaVersion.", DBNAME));
            }

            TraceHelper.WriteLine(this, "-", "CheckDatabaseVersion");
        }



        internal enum EnumTable
        {
            manifest,
            booksignedpdf,
            certificate,
            crl,
        }

        internal enum EnumManifest
        {
            property,
            value,
        }

        /// <summary>
        /// Member names must equal the database column names, since CheckLengthColumn parses column
        /// strings against them; their order also sets the ordinal used there, so do not reorder.
        /// </summary>
        internal enum EnumBookSignedPDF
        {
            guid,
            iddatabase,
            idproduct,
            idambulance,
            iduser,
            nameuser,
            idpac,
            insurancepac,
            forenamepac,
            surnamepac,
            doctype, //VY, LZ, VL, LV
            createdoc, // when the document was created
            folderfile, //rel. path for backup
            namefile, //name of the file for backup
            dateofsignature, //when the document was signed
            guidsig,
            subcnsig,
            subesig,
            notbeforesig,
            notaftersig,
            istimestamp, // yes/no
            timestamp, // datum a cas casového razítka
            guidts,
            subcnts,
            subets,
            notbeforets,
            notafterts,
            certification // who certificated the timestamp
        }


        internal enum EnumCertificate
        {
            guid,
            iddatabase,
            idproduct,
            idambulance,
            thumbprint, /*WHERE*/
            issuercn,
            subcn,
            sube,
            crlfilename,
            notbefore,
            notafter,
            certificate,
        }


        internal enum EnumCRL
        {
            guid,
            iddatabase,
            idproduct,
            idambulance, //WHERE
            issuercn,
            filename,
            thisupdateutc,
            nextupdateutc,
            crl,
        }


        /// <summary>
        /// Names are the codes stored in the doctype column and the keys of EnumDocTypeToString.
        /// </summary>
        internal enum EnumDocType
        {
            VY, //dekurz
            LZ, //zpráva
            VL, //výměnný list
            LV, //konzilium
        }
    }
}
