/*
 * Keeps the parts of a database connection string as separate properties that raise
 * PropertyChanged, parses a string into them and builds strings back from them. The
 * ConnectionString setter pulls each key out with FindParamInConnectionString and assigns it
 * through the matching property setter, so each real change raises its own event. The
 * ConnectionString getter and both GetConnectionStringFor... methods go through
 * GetConnectionString, which leaves out settings still at their defaults. DataSource and
 * DatabaseName are composite views over ServerName/InstanceName and the attached or detached
 * database names, with IsDetachedDatabase choosing between the two names. EnumDatabases connects
 * with the current settings, so the server and credentials must be set before calling it.
 */
namespace DbObjectsPg
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Security;
	using System.Text.RegularExpressions;
	using System.Data.Sql;
    using DbObjects;
    using Zalnerix.Text;
    using Npgsql;


public class CConnectionStringBuilder : INotifyPropertyChanged
{
    /// <summary>
    /// GetConnectionString writes Connection Timeout only when the value differs from this default,
    /// and the parser falls back to it when the key is absent or not a number.
    /// </summary>
    private const int ConnectionTimeoutDefault = 15;
    /// <summary>
    /// Max Pool Size is written only when it differs from this value, and the parser falls back to
    /// it when the key is missing or fails to parse.
    /// </summary>
    private const int DefaultMaxPoolSize = 100;
    /// <summary>
    /// Min Pool Size falls back to this value on parse failure; it is written for save strings only
    /// when it differs, and for run strings always.
    /// </summary>
    private const int DefaultMinPoolSize = 1;
    /// <summary>
    /// When true, GetConnectionString leaves Password out even if one is stored.
    /// </summary>
    private bool blankPassword;
    private bool integratedSecurity;
    private bool isDetachedDatabase;
    /// <summary>
    /// Maps to Persist Security Info and decides whether GetConnectionStringForSave includes the
    /// password.
    /// </summary>
    private bool savePassword;
    private string applicationName = "";
    /// <summary>
    /// DatabaseName reads and writes this name or detachedDatabaseName depending on
    /// IsDetachedDatabase, so switching mode keeps the other name intact.
    /// </summary>
    private string attachedDatabaseName = "";
    private int connectionTimeout = ConnectionTimeoutDefault;
    private string detachedDatabaseFileName = "";
    private string detachedDatabaseName = "";
    private string instanceName = "";
    private int maxPoolSize = DefaultMaxPoolSize;
    private int minPoolSize = DefaultMinPoolSize;
    /// <summary>
    /// Pairs each Network Library key with a display label; the first entry has an empty key, which
    /// makes GetConnectionString write no Network Library entry.
    /// </summary>
    private KeyValue[] netwLibraries = new KeyValue[]{new KeyValue("", Translator.Db2App("(default)")), new KeyValue("DBMSLPCN", Translator.Db2App("Shared Memory")), new KeyValue("DBNMPNTW", Translator.Db2App("Named Pipes")), new KeyValue("DBMSSOCN", Translator.Db2App("TCP/IP")), new KeyValue("DBMSRPCN", Translator.Db2App("Multiprotocol (RPC)")), new KeyValue("DBMSSPXN", Translator.Db2App("NWLink IPX/SPX")), new KeyValue("DBMSADSN", Translator.Db2App("AppleTalk")), new KeyValue("DBMSVINN", Translator.Db2App("Banyan VINES"))};
    private string networkLibrary = "";
    private string password = "";
    private bool pooling = true;
    private string serverName = "";
    /// <summary>
    /// Written as User ID only when integrated security is off; an empty name also drops the
    /// password.
    /// </summary>
    private string userName = "sa";
    private string workstationID = "";

    public event PropertyChangedEventHandler PropertyChanged;

    public CConnectionStringBuilder()
    {
    }

    /// <summary>
    /// Parses the string through the ConnectionString setter; a null argument throws
    /// ArgumentNullException there.
    /// </summary>
    public CConnectionStringBuilder(string connectionString)
    {
        this.ConnectionString = connectionString;
    }

    /// <summary>
    /// Builds one entry per row from SqlDataSourceEnumerator, for example ServerName "DB1" with
    /// InstanceName "SQLEXPRESS" gives "DB1\SQLEXPRESS", and an empty instance gives just "DB1".
    /// This is the same format the DataSource setter splits apart.
    /// </summary>
    public static string[] EnumSqlServers()
    {
        DataTable dataSources = SqlDataSourceEnumerator.Instance.GetDataSources();
        string[] servers = new string[dataSources.Rows.Count];
        for (int i = 0; i < servers.Length; i++)
        {
            string serverName = dataSources.Rows[i]["ServerName"].ToString();
            string instanceName = dataSources.Rows[i]["InstanceName"].ToString();
            if (String.IsNullOrEmpty(instanceName))
            {
                servers[i] = serverName;
            }
            else
            {
                servers[i] = serverName + @"\" + instanceName;
            }
        }
        return servers;
    }
    /// <summary>
    /// Connects with GetConnectionStringForRun(false), which has no database entries, fills a table
    /// with the query rows and returns each row's "name" value. The four names in the query's
    /// exclusion list are filtered out by the query itself. The table is filled before the using
    /// block disposes the connection, so the rows remain readable afterwards.
    /// </summary>
    public string[] EnumDatabases()
    {
        DataTable table = new DataTable("Databases");
        NpgsqlCommand selectCommand = new NpgsqlCommand("use master;select * from sysdatabases where name not in ('master', 'model', 'msdb', 'tempdb')");
        NpgsqlDataAdapter adapter = new NpgsqlDataAdapter();
        using (NpgsqlConnection connection = AConnection.OpenSqlConnection(this.GetConnectionStringForRun(false)))
        {
            selectCommand.Connection = connection;
            adapter.SelectCommand = selectCommand;
            adapter.Fill(table);
        }
        List<string> list = new List<string>(table.Rows.Count);
        foreach (DataRow row in table.Rows)
        {
            list.Add(row["name"].ToString());
        }
        return list.ToArray();
    }

    /// <summary>
    /// Finds the key case-insensitively, allowing whitespace around '=', and captures everything up
    /// to the next ';' or the end of the string. For example, "User ID = bob;Password=x" with "User
    /// ID" returns "bob". The key is regex-escaped so its characters match literally. The first
    /// match wins, and a missing key returns an empty string, never null.
    /// </summary>
    private string FindParamInConnectionString(string connectionString, string paramName)
    {
        paramName = Regex.Escape(paramName);
        Regex regex = new Regex(string.Format(@"{0}\s*=\s*(?<paramValue>[^;]*)", paramName), RegexOptions.IgnoreCase);
        Match match = regex.Match(connectionString);
        if (match.Success)
        {
            return match.Result("${paramValue}");
        }
        return string.Empty;
    }

    /// <summary>
    /// Appends "Key=Value;" pairs in a fixed order and then trims the final ';'. Values are
    /// concatenated as they are, without quoting. For example, defaults plus ServerName "srv" and
    /// Password "p" in run mode give "Integrated Security=False;Persist Security Info=False;User
    /// ID=sa;Password=p;Data Source=srv;Min Pool Size=1". With integrated security on, no user or
    /// password entries appear at all.
    /// </summary>
    private string GetConnectionString(bool includeDbName, bool includePwd, bool sharedMemoryDefault, bool alwaysIncludeMinPoolSize)
    {
        string str = "";
        if (this.IntegratedSecurity)
        {
            str += "Integrated Security=SSPI;";
        }
        else
        {
            str += "Integrated Security=False;";
            if (this.SavePassword)
            {
                str += "Persist Security Info=True;";
            }
            else
            {
                str += "Persist Security Info=False;";
            }
            if (!String.IsNullOrEmpty(this.UserName))
            {
                str = str + "User ID=" + this.UserName + ";";
                // The password needs all of these: the caller asked for it, BlankPassword is off,
                // and the value is non-empty. It is also nested under a non-empty user name.
                if (includePwd && (!this.BlankPassword && !String.IsNullOrEmpty(this.Password)))
                {
                    str = str + "Password=" + this.Password + ";";
                }
            }
        }
        if (!String.IsNullOrEmpty(this.DataSource))
        {
            str = str + "Data Source=" + this.DataSource + ";";
        }
        if (includeDbName)
        {
            if (!String.IsNullOrEmpty(this.DatabaseName))
            {
                str = str + "Initial Catalog=" + this.DatabaseName + ";";
            }
            // Initial File Name is written only in detached mode with a file name set; the parser
            // uses its presence to switch detached mode back on.
            if (this.IsDetachedDatabase && !String.IsNullOrEmpty(this.DetachedDatabaseFileName))
            {
                str = str + "Initial File Name=" + this.DetachedDatabaseFileName + ";";
            }
        }
        if (this.ConnectionTimeout != ConnectionTimeoutDefault)
        {
            str = str + "Connection Timeout=" + this.ConnectionTimeout + ";";
        }
        // An explicit NetworkLibrary always wins. The shared-memory fallback needs
        // sharedMemoryDefault together with a local server, and both public callers pass false, so
        // only an explicit choice produces this entry.
        if (!String.IsNullOrEmpty(this.NetworkLibrary))
        {
            str = str + "Network Library=" + this.NetworkLibrary + ";";
        }
        else if (sharedMemoryDefault && this.IsLocalServer)
        {
            str = str + "Network Library=DBMSLPCN;";
        }

        // With pooling off, only "Pooling=false" is written and both pool sizes are dropped; the
        // parser reads that back as Pooling false with default sizes.
        if (this.Pooling)
        {
            if (alwaysIncludeMinPoolSize || (this.MinPoolSize != DefaultMinPoolSize))
            {
                str = str + String.Format(@"Min Pool Size={0};", this.MinPoolSize);
            }
            if (this.MaxPoolSize != DefaultMaxPoolSize)
            {
                str = str + string.Format(@"Max Pool Size={0};", this.MaxPoolSize);
            }
        }
        else
        {
            str = str + "Pooling=false;";
        }
        if (!String.IsNullOrEmpty(this.ApplicationName))
        {
            str = str + string.Format(@"Application Name={0};", this.ApplicationName);
        }
        if (!String.IsNullOrEmpty(this.WorkstationID))
        {
            str = str + string.Format(@"Workstation ID={0};", this.WorkstationID);
        }
        return str.TrimEnd(new char[] { ';' });
    }

    /// <summary>
    /// For opening connections: the password is included and Min Pool Size is always written. Pass
    /// includeDbName false for server-level connections, as EnumDatabases does.
    /// </summary>
    public string GetConnectionStringForRun(bool includeDbName)
    {
        return this.GetConnectionString(includeDbName, true, false, true);
    }

    /// <summary>
    /// For persisting settings: the database entries are always included, the password only when
    /// SavePassword is set, and Min Pool Size only when it is not the default.
    /// </summary>
    public string GetConnectionStringForSave()
    {
        return this.GetConnectionString(true, this.SavePassword, false, false);
    }

    /// <summary>
    /// Each property setter calls this only after its value has actually changed, passing the
    /// property name.
    /// </summary>
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        if (this.PropertyChanged != null)
        {
            this.PropertyChanged(this, e);
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string ApplicationName
    {
        get
        {
            return this.applicationName;
        }
        set
        {
            // Null becomes an empty string, so the getter never returns null; the other string
            // properties follow the same rule.
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.ApplicationName != value)
            {
                this.applicationName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ApplicationName"));
            }
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string AttachedDatabaseName
    {
        get
        {
            return this.attachedDatabaseName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.AttachedDatabaseName != value)
            {
                this.attachedDatabaseName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("AttachedDatabaseName"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool BlankPassword
    {
        get
        {
            return this.blankPassword;
        }
        set
        {
            if (this.BlankPassword != value)
            {
                this.blankPassword = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("BlankPassword"));
            }
        }
    }

    public virtual string ConnectionString
    {
        get
        {
            // Returns the run form, which includes the database entries and the password.
            return this.GetConnectionStringForRun(true);
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException("ConnectionString");
            }
            // Only "SSPI", in any case, turns integrated security on. In that case UserName,
            // Password and SavePassword keep their previous values, because they are read only on
            // the other branch.
            string str = this.FindParamInConnectionString(value, "Integrated Security");
            if (String.Compare(str, "SSPI", true) == 0)
            {
                this.IntegratedSecurity = true;
            }
            else
            {
                this.IntegratedSecurity = false;
                str = this.FindParamInConnectionString(value, "Persist Security Info");
                if (String.Compare(str, "True", true) == 0)
                {
                    this.SavePassword = true;
                }
                else
                {
                    this.SavePassword = false;
                }
                str = this.FindParamInConnectionString(value, "User ID");
                this.UserName = str;
                str = this.FindParamInConnectionString(value, "Password");
                this.Password = str;
            }
            // Detached mode is set before Initial Catalog is assigned, so DatabaseName below
            // writes into the detached name. Without a file name the mode turns off, and
            // DetachedDatabaseFileName keeps its old value.
            str = this.FindParamInConnectionString(value, "Initial File Name");
            if (str != null && str != "")
            {
                this.IsDetachedDatabase = true;
                this.DetachedDatabaseFileName = str;
            }
            else
            {
                this.IsDetachedDatabase = false;
            }
            str = this.FindParamInConnectionString(value, "Initial Catalog");
            this.DatabaseName = str;
            // DataSource is assigned before NetworkLibrary because the ServerName setter may clear
            // NetworkLibrary when the server flips between local and remote. The value read at 319
            // then replaces that cleared value.
            str = this.FindParamInConnectionString(value, "Data Source");
            this.DataSource = str;
            str = this.FindParamInConnectionString(value, "Connection Timeout");
            // The reset comes first so that a missing or non-numeric value leaves 15; a
            // FormatException from Convert.ToInt32 is swallowed.
            this.ConnectionTimeout = ConnectionTimeoutDefault;
            if (str != "")
            {
                try
                {
                    this.ConnectionTimeout = Convert.ToInt32(str, 10);
                }
                catch (FormatException)
                {
                }
            }
            str = this.FindParamInConnectionString(value, "Network Library");
            this.NetworkLibrary = str;
            // Only "False", in any case, disables pooling; an absent or other value enables it.
            str = this.FindParamInConnectionString(value, "Pooling");
            if (String.Compare(str, "False", true) == 0)
            {
                this.Pooling = false;
            }
            else
            {
                this.Pooling = true;
            }
            str = this.FindParamInConnectionString(value, "Min Pool Size");
            int minSize;
            // A value that fails TryParse, including an empty string for a missing key, resets the
            // size to its default instead of keeping the previous one.
            if (Int32.TryParse(str, out minSize))
            {
                this.MinPoolSize = minSize;
            }
            else
            {
                this.MinPoolSize = DefaultMinPoolSize;
            }
            str = this.FindParamInConnectionString(value, "Max Pool Size");
            int maxSize;
            if (Int32.TryParse(str, out maxSize))
            {
                this.MaxPoolSize = maxSize;
            }
            else
            {
                this.MaxPoolSize = DefaultMaxPoolSize;
            }
            str = this.FindParamInConnectionString(value, "Application Name");
            this.ApplicationName = str;
            str = this.FindParamInConnectionString(value, "Workstation ID");
            this.WorkstationID = str;
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual int ConnectionTimeout
    {
        get
        {
            return this.connectionTimeout;
        }
        set
        {
            if (this.ConnectionTimeout != value)
            {
                this.connectionTimeout = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ConnectionTimeout"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string DatabaseName
    {
        // Returns the detached or the attached name according to the current mode.
        get
        {
            if (this.IsDetachedDatabase)
            {
                return this.DetachedDatabaseName;
            }
            return this.AttachedDatabaseName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            // The comparison is against the name for the current mode, and only that name is
            // written. This raises both its own event and DatabaseName.
            if (this.DatabaseName != value)
            {
                if (this.IsDetachedDatabase)
                {
                    this.DetachedDatabaseName = value;
                }
                else
                {
                    this.AttachedDatabaseName = value;
                }
                this.OnPropertyChanged(new PropertyChangedEventArgs("DatabaseName"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string DataSource
    {
        get
        {
            // An empty InstanceName gives just the server. An empty server with an instance gives
            // ".\instance", for example ".\SQLEXPRESS", and otherwise the result is
            // "server\instance".
            if (string.IsNullOrEmpty(this.InstanceName))
            {
                return this.ServerName;
            }
            if (string.IsNullOrEmpty(this.ServerName))
            {
                return (@"." + @"\" + this.InstanceName);
            }
            return (this.ServerName + @"\" + this.InstanceName);
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            // "srv\inst" gives ServerName "srv" and InstanceName "inst", and an empty value clears
            // both. Any parts after the second '\' are dropped.
            string[] parts = value.Split(new char[] { '\\' });
            string serverName = parts[0];
            string instanceName = (parts.Length > 1) ? parts[1] : string.Empty;
            // The DataSource event is raised after the ServerName and InstanceName setters have
            // raised their own events.
            if ((this.ServerName != serverName) || (this.InstanceName != instanceName))
            {
                this.ServerName = serverName;
                this.InstanceName = instanceName;
                this.OnPropertyChanged(new PropertyChangedEventArgs("DataSource"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string DetachedDatabaseFileName
    {
        get
        {
            return this.detachedDatabaseFileName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.DetachedDatabaseFileName != value)
            {
                this.detachedDatabaseFileName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("DetachedDatabaseFileName"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string DetachedDatabaseName
    {
        get
        {
            return this.detachedDatabaseName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.DetachedDatabaseName != value)
            {
                this.detachedDatabaseName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("DetachedDatabaseName"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string InstanceName
    {
        get
        {
            return this.instanceName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.InstanceName != value)
            {
                this.instanceName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("InstanceName"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IntegratedSecurity
    {
        get
        {
            return this.integratedSecurity;
        }
        set
        {
            if (this.IntegratedSecurity != value)
            {
                this.integratedSecurity = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("IntegratedSecurity"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsAttachedDatabase
    {
        // Inverse of IsDetachedDatabase; its change event is raised by the IsDetachedDatabase
        // setter, which reports both names.
        get
        {
            return !this.IsDetachedDatabase;
        }
        set
        {
            this.IsDetachedDatabase = !value;
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsDetachedDatabase
    {
        get
        {
            return this.isDetachedDatabase;
        }
        set
        {
            if (this.IsDetachedDatabase != value)
            {
                this.isDetachedDatabase = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("IsDetachedDatabase"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("IsAttachedDatabase"));
            }
        }
    }

    public virtual bool IsLocalServer
    {
        get
        {
            string strA = this.ServerName.Trim();
            if (string.IsNullOrEmpty(strA))
            {
                return true;
            }
            if (strA == ".")
            {
                return true;
            }
            if (strA == "127.0.0.1")
            {
                return true;
            }
            if (string.Equals(strA, "(local)", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (string.Equals(strA, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (string.Equals(strA, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }

    public virtual bool IsRemoteServer
    {
        get
        {
            return !this.IsLocalServer;
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual int MaxPoolSize
    {
        get
        {
            return this.maxPoolSize;
        }
        set
        {
            if (this.maxPoolSize != value)
            {
                this.maxPoolSize = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MaxPoolSize"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual int MinPoolSize
    {
        get
        {
            return this.minPoolSize;
        }
        set
        {
            if (this.minPoolSize != value)
            {
                this.minPoolSize = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MinPoolSize"));
            }
        }
    }

    public virtual KeyValue[] NetworkLibraries
    {
        get
        {
            // Returns the same array instance on every call.
            return this.netwLibraries;
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string NetworkLibrary
    {
        get
        {
            return this.networkLibrary;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.NetworkLibrary != value)
            {
                this.networkLibrary = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("NetworkLibrary"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string Password
    {
        get
        {
            return this.password;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.Password != value)
            {
                this.password = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Password"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool Pooling
    {
        get
        {
            return this.pooling;
        }
        set
        {
            if (this.Pooling != value)
            {
                this.pooling = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Pooling"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool SavePassword
    {
        get
        {
            return this.savePassword;
        }
        set
        {
            if (this.SavePassword != value)
            {
                this.savePassword = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("SavePassword"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string ServerName
    {
        get
        {
            return this.serverName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.ServerName != value)
            {
                // Local status is captured before the change. For example, changing "." to
                // "dbhost" flips it to remote, so NetworkLibrary is reset to "" after the
                // ServerName event.
                bool isLocalServer = this.IsLocalServer;
                this.serverName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ServerName"));
                if (isLocalServer != this.IsLocalServer)
                {
                    this.NetworkLibrary = "";
                }
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string UserName
    {
        get
        {
            return this.userName;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.UserName != value)
            {
                this.userName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("UserName"));
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string WorkstationID
    {
        get
        {
            return this.workstationID;
        }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.WorkstationID != value)
            {
                this.workstationID = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("WorkstationID"));
            }
        }
    }
}
}
