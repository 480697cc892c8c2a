// Stand-in for cgmserverlib's ValvivexServerConfig (the vendor's server settings), which cannot be had here.
// Reads the settings from the program's appSettings: ValvivexServerRoot (the server's root folder) and
// PostgresPort (the local PostgreSQL server's port); VALVIVEX_SERVER_ROOT / PGPORT in the environment
// when a setting is missing.
using System;
using System.Configuration;

namespace cgmserverlib
{
	public class ValvivexServerConfig : valvivex.lib.IValvivexServerConfig2
	{
		/// <summary>
		/// The server's root folder (deploy.xml, logs/).
		/// </summary>
		public string ResolveValvivexServerRootDir()
		{
			string root = Setting("ValvivexServerRoot", "VALVIVEX_SERVER_ROOT");
			if (string.IsNullOrEmpty(root))
				throw new ConfigurationErrorsException("ValvivexServerRoot is not set.");
			return root;
		}

		/// <summary>
		/// The port of the PostgreSQL server on 127.0.0.1.
		/// </summary>
		public int ResolvePostgressPort()
		{
			string port = Setting("PostgresPort", "PGPORT");
			if (string.IsNullOrEmpty(port))
				throw new ConfigurationErrorsException("PostgresPort is not set.");
			return int.Parse(port);
		}

		private static string Setting(string name, string variable)
		{
			string value = ConfigurationManager.AppSettings[name];
			return string.IsNullOrEmpty(value) ? Environment.GetEnvironmentVariable(variable) : value;
		}
	}
}
