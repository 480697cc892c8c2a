/*
 * Starts the server under test in a fresh temporary folder and shares it with every test in the
 * "server" collection. The constructor copies the test output folder into Root/bin and writes an
 * exe.config that points the server at Root, PostgreSQL and msql.log. It then replaces the
 * database's config row and starts StubServer, waiting for its first output line. Last it launches
 * mono-service and blocks until msql.log shows "Opened service host". Tests reach the running
 * server through Channel and Sql and watch it through ReadLog and WaitForLog. Dispose sends
 * SIGTERM to the pid in the lock file, then kills StubServer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Npgsql;
using Xunit;

namespace ECommunicationServerService.Tests
{
	/// <summary>
	/// The server as the README starts it: a copy of its folder with its exe.config (PostgreSQL on PGPORT, a temp root,
	/// MsqlLog), the stand-ins on :12382 (StubServer: eBooking, pdfgen, VZP B2B), then mono-service; SIGTERM at the end.
	/// The database ais&lt;Dbid&gt; comes from 007_DbObjectsPg/sql/schema.sql (.ci/run loads it).
	/// </summary>
	public class ServerFixture : IDisposable
	{
		public const string Dbid = "0123456789abcdef0123456789abcdef";
		public const string Url = "http://127.0.0.1:12399/ecommunication/ecommunication-1";
		/// <summary>
		/// PGPORT wins when it is set; otherwise 54329 is used, and the constructor writes the
		/// chosen value back to the environment.
		/// </summary>
		public static readonly string PgPort = Environment.GetEnvironmentVariable("PGPORT") ?? "54329";
		public static string ConnectionString => $"Server=127.0.0.1;Port={PgPort};Database=ais{Dbid};User ID=ecommunication;Password=ecommunication;Encoding=UTF8";

		/// <summary>
		/// A new GUID per fixture gives every run its own root, so the bin copy, msql.log and the
		/// lock file never collide with an earlier run.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "p001-" + Guid.NewGuid().ToString("N"));
		public string MsqlLog => Path.Combine(Root, "msql.log");
		public string MsqlFolder => Path.Combine(Root, "msql");
		private readonly string bin, lockFile;
		private readonly Process stub;

		public ServerFixture()
		{
			// Processes started later inherit this process's environment, so StubServer and
			// mono-service see the same port as the tests.
			Environment.SetEnvironmentVariable("PGPORT", PgPort);
			string here = Path.GetDirectoryName(new Uri(typeof(ServerFixture).Assembly.CodeBase).LocalPath);
			bin = Path.Combine(Root, "bin");
			Directory.CreateDirectory(bin);
			Directory.CreateDirectory(Path.Combine(Root, "g2"));
			// Copies only the top-level files; the fresh bin folder under a new root means
			// File.Copy never meets an existing target.
			foreach (string file in Directory.GetFiles(here))
				File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
			File.WriteAllText(Path.Combine(bin, "ECommunicationServerService.exe.config"), $@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration><appSettings>
  <add key=""ValvivexServerRoot"" value=""{Root}"" />
  <add key=""PostgresPort"" value=""{PgPort}"" />
  <add key=""PostgresPassword"" value=""ecommunication"" />
  <add key=""ConnectionString"" value=""{ConnectionString}"" />
  <add key=""MsqlLog"" value=""{MsqlLog}"" />
  <add key=""MSQL.Folder"" value=""{MsqlFolder}"" />
  <add key=""AisSubscribers"" value=""{Dbid}|PCDOKTOR|cache://127.0.0.1/PCDOKTOR"" />
  <add key=""G2DataDir"" value=""{Path.Combine(Root, "g2")}"" />
</appSettings></configuration>");
			// the server's settings: VZP B2B at the stand-in
			Sql("DELETE FROM config WHERE dbid = @p0", Guid.Parse(Dbid));
			// The row is deleted first so the insert cannot clash with one left behind by an
			// earlier run; both URLs point at StubServer's port 12382.
			Sql("INSERT INTO config (dbid, config) VALUES (@p0, @p1)", Guid.Parse(Dbid),
				"<ServerSettings><B2BUrl>http://127.0.0.1:12382/B2BProxy/HttpProxy/</B2BUrl><B2BTestUrl>http://127.0.0.1:12382/B2BProxy/HttpProxy/</B2BTestUrl><B2BServicesTimeout>30</B2BServicesTimeout><CacheExpiration>1</CacheExpiration><CacheExpirationUnits>Days</CacheExpirationUnits></ServerSettings>");

			string stubExe = Path.GetFullPath(Path.Combine(here, "..", "..", "StubServer", "debug", "StubServer.exe"));
			stub = Process.Start(new ProcessStartInfo("mono", $"\"{stubExe}\" 12382 12383") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
			// The first output line of StubServer is taken as its signal that it is ready; the
			// line's content is ignored.
			stub.StandardOutput.ReadLine();

			lockFile = Path.Combine(Root, "server.lock");
			// WaitForExit only waits for the mono-service launcher; the service counts as ready
			// once the log line below appears, within 60 seconds.
			Process.Start(new ProcessStartInfo("mono-service", $"-l:{lockFile} -d:{bin} ECommunicationServerService.exe") { UseShellExecute = false, WorkingDirectory = bin }).WaitForExit();
			WaitForLog("Opened service host", 60);
		}

		public static void Sql(string sql, params object[] values)
		{
			using (var conn = new NpgsqlConnection(ConnectionString))
			{
				conn.Open();
				using (var cmd = new NpgsqlCommand(sql, conn))
				{
					for (int i = 0; i < values.Length; i++)
						cmd.Parameters.AddWithValue("p" + i, values[i]);
					cmd.ExecuteNonQuery();
				}
			}
		}

		public string ReadLog()
		{
			// Sharing ReadWrite and Delete lets the log be read while the server still holds it
			// open for writing.
			using (var stream = new FileStream(MsqlLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
			using (var reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// Polls ten times a second for seconds × 10 rounds, so 30 gives 300 tries of about 100 ms
		/// each; it returns the whole log at the time of the match.
		/// </summary>
		public string WaitForLog(string text, int seconds)
		{
			for (int i = 0; i < seconds * 10; i++)
			{
				string log = File.Exists(MsqlLog) ? ReadLog() : "";
				if (log.Contains(text))
					return log;
				Thread.Sleep(100);
			}
			// The timeout message carries the current log, or "(none)" when the file was never
			// created, so a failed start shows what the server wrote.
			throw new TimeoutException($"'{text}' not in {MsqlLog}:\n" + (File.Exists(MsqlLog) ? ReadLog() : "(none)"));
		}

		public static T Channel<T>(string path, params string[] headers)
		{
			var binding = new BasicHttpBinding { MaxReceivedMessageSize = 1 << 24, UseDefaultWebProxy = false };
			var factory = new ChannelFactory<T>(binding, new EndpointAddress(Url + path));
			// Runs before CreateChannel, which opens the factory and fixes the contract
			// description.
			NetDoKnownTypesAttribute.Apply(factory.Endpoint.Contract);
			// Header strings such as "X-VALVIVEX-URI: /a/<dbid>/" are attached only when some are
			// passed.
			if (headers.Length > 0)
				factory.Endpoint.Behaviors.Add(new HeaderBehavior(headers));
			return factory.CreateChannel();
		}

		/// <summary>Stops the server as the service manager does (SIGTERM to the lock's pid: OnStop); true when it went.</summary>
		public bool Stop()
		{
			// A missing lock file counts as already stopped.
			if (!File.Exists(lockFile))
				return true;
			int pid = int.Parse(File.ReadAllText(lockFile).Trim());
			Process.Start("kill", "-TERM " + pid).WaitForExit();
			// Waits up to 100 × 100 ms, about ten seconds, for the service to remove its lock file
			// on the way out.
			for (int i = 0; i < 100 && File.Exists(lockFile); i++)
				Thread.Sleep(100);
			return !File.Exists(lockFile);
		}

		public void Dispose()
		{
			Stop();
			stub.Kill();   // the stand-in serves until it is ended
			stub.WaitForExit();
		}
	}

	/// <summary>
	/// xUnit builds one ServerFixture for all classes marked [Collection("server")] and runs their
	/// tests one after another, so they share one server process.
	/// </summary>
	[CollectionDefinition("server")]
	public class ServerCollection : ICollectionFixture<ServerFixture>
	{
	}
}
