/*
 * Resolves the PostgreSQL connection string once, from the ConnectionString app setting, then an
 * app setting naming a connectionStrings entry, then a fixed default entry, then a registry value
 * at design time, and caches it in a static field. A timeout coefficient loaded by
 * InitializeTimeout, or set and persisted by SetTimeoutCoefficient, scales the connect timeout in
 * CheckConnectivity and every command made by the CreateSqlCommand overloads.
 */
using System;

using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using Npgsql;

namespace DbObjectsPg
{

	public static class AConnection
	{
		#region private members

		/// <summary>
		/// Volatile so that the getter's unlocked first check sees a value another thread stored
		/// under the lock.
		/// </summary>
		private static volatile string sConn = null;
		private static volatile object _sync = new object();
		#endregion //private members

		#region properties
		public static string ConnectionString
		{
			get
			{
				if (string.IsNullOrEmpty(sConn))
				{
					lock (_sync)
					{
						// Checked again under the lock so that only the first of several racing
						// threads runs the lookup.
						if (string.IsNullOrEmpty(sConn))
						{
							//AppSetting ConnectionString
							sConn = ConfigurationManager.AppSettings["ConnectionString"];

							//AppSetting ConnectionStringName
							if (string.IsNullOrEmpty(sConn))
							{
								string csn = ConfigurationManager.AppSettings["ConnectionStringName"];
								if (!string.IsNullOrEmpty(csn))
								{
									ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[csn];
									if (cs != null)
										sConn = cs.ConnectionString;
								}
							}

							//Default
							if (string.IsNullOrEmpty(sConn))
							{
								ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["Dentist+"];
								if (cs != null)
									sConn = cs.ConnectionString;
							}

							//Only for DesignTime
							if (string.IsNullOrEmpty(sConn) && SHelper.IsDesignTime)
								sConn = (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Zalnerix\\DesignTime", "ConnectionString", null);
						} //lock sConn
					} //lock _sync
				} //sConn

				// Can still be null or empty when no source had a value; OpenSqlConnection then
				// throws.
				return sConn;
			} //get
			// Setting null or empty makes the next read resolve from configuration again.
			set { sConn = value; }
		} //ConnectionString

		/// <summary>
		/// Stays -1 until InitializeTimeout or SetTimeoutCoefficient runs, and TimeoutCoefficient
		/// reports that as 1.
		/// </summary>
		private static decimal timeoutCoefficient = -1.0M;
		public static decimal TimeoutCoefficient { get { return (SHelper.IsDesignTime || timeoutCoefficient <= 0.0M) ? 1.0M : timeoutCoefficient; } }
		#endregion //properties

		#region static methods
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ATransaction BeginFakeTransaction()
		{
			return new FakeTransaction();
		}

		/// <summary>
		/// Create and begin new transaction with specific isolation level
		/// </summary>
		/// <param name="iso"></param>
		public static ATransaction BeginTransaction(IsolationLevel iso)
		{
			return new ATransaction(iso);
		}
		public static ATransaction BeginTransaction()
		{
			return new ATransaction();
		}

		/// <summary>
		/// Pooling is off so the check must open a real new connection. The timeout is rounded, so
		/// 10 with coefficient 1.25 gives 12.5 + 0.5 = 13. Only an NpgsqlException becomes false,
		/// and other errors propagate.
		/// </summary>
		public static bool CheckConnectivity(int timeout)
		{
			try
			{
				CConnectionStringBuilder connSB = new CConnectionStringBuilder(ConnectionString);
				connSB.Pooling = false; //vytvorit nove spojeni
				connSB.ConnectionTimeout = (int)(timeout * TimeoutCoefficient + 0.5M); //overovani muze byt delsi, at to situaci nezhorsuje
				using (NpgsqlConnection conn = new NpgsqlConnection(connSB.GetConnectionStringForRun(true)))
				{
					conn.Open();
				}
				return true;
			}
			catch (NpgsqlException)
			{
				return false;
			}
		} //CheckConnectivity

		/// <summary>
		/// Every overload truncates the scaled timeout: 30 with coefficient 1.25 gives 37.5, stored
		/// as 37.
		/// </summary>
		public static NpgsqlCommand CreateSqlCommand(string cmdText, ATransaction transaction)
		{
			NpgsqlCommand cmd = new NpgsqlCommand(cmdText, transaction.Connection, (NpgsqlTransaction)transaction);
			cmd.CommandTimeout = (int)(cmd.CommandTimeout * TimeoutCoefficient);
			return cmd;
		}
		public static NpgsqlCommand CreateSqlCommand(string cmdText, ATransaction transaction, int timeout)
		{
			NpgsqlCommand cmd = new NpgsqlCommand(cmdText, transaction.Connection, (NpgsqlTransaction)transaction);
			cmd.CommandTimeout = (int)(timeout * TimeoutCoefficient);
			return cmd;
		}
		public static NpgsqlCommand CreateSqlCommand(int timeout)
		{
			NpgsqlCommand cmd = new NpgsqlCommand();
			cmd.CommandTimeout = (int)(timeout * TimeoutCoefficient);
			return cmd;
		}
		public static NpgsqlCommand CreateSqlCommand()
		{
			NpgsqlCommand cmd = new NpgsqlCommand();
			cmd.CommandTimeout = (int)(cmd.CommandTimeout * TimeoutCoefficient);
			return cmd;
		}
		public static NpgsqlCommand CreateSqlCommand(string cmdText)
		{
			NpgsqlCommand cmd = new NpgsqlCommand();
			cmd.CommandText = cmdText;
			cmd.CommandTimeout = (int)(cmd.CommandTimeout * TimeoutCoefficient);
			return cmd;
		}

		public static void InitializeTimeout()
		{
			object o = Configuration.ForKeyword("ConnectionSettings")["TimeoutCoefficient"];
			// A missing or non-decimal value resets the coefficient to 1.
			timeoutCoefficient = (o is decimal) ? (decimal)o : 1.0M;
		}

		public static NpgsqlConnection OpenSqlConnection()
		{
			return OpenSqlConnection(ConnectionString);
		}
		/// <summary>
		/// The caller owns the returned open connection and must dispose it; open failures are
		/// traced and rethrown.
		/// </summary>
		public static NpgsqlConnection OpenSqlConnection(string connectionString)
		{
			if (string.IsNullOrWhiteSpace(connectionString))
				throw new ArgumentNullException("connectionString");

			NpgsqlConnection conn = new NpgsqlConnection(connectionString);
			try
			{
				conn.Open();
			}
			catch (NpgsqlException ex)
			{
				Trace.WriteLine(ex.ToString());
				throw;
			}
			return conn;
		}

		/// <summary>
		/// Zero is accepted but read back as 1. The field changes only after the save in
		/// transaction t returns.
		/// </summary>
		public static void SetTimeoutCoefficient(ATransaction t, decimal coefficient)
		{
			if (coefficient < 0.0M)
				throw new ArgumentOutOfRangeException("coefficient", coefficient, "Coefficient must be bigger then 0.");

			Configuration c = Configuration.ForKeyword("ConnectionSettings");
			c.SaveImmediately = false;
			c["TimeoutCoefficient"] = coefficient;
			ConfigurationBase.Save(t);
			timeoutCoefficient = coefficient;
		}

		#endregion //static methods

	} //AConnection
	
} //end of DbObjectsPg
