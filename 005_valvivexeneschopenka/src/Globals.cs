/*
 * Process-wide static state for the eNeschopenka module: the ModulCore read by most getters,
 * offline, cancel and queue flags, the current User, the dialog owner, the SynchronizationContext
 * and version helpers. IsNeschopenkaEnabled and WarVersion read Core.initializeXml with no null
 * check, so Core must be assigned before either is read.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class Globals
	{

		private static ModulCore _core = null;
		public static ModulCore Core
		{
			get { return _core; }
			set { _core = value; }

		}


		public static bool IsNeschopenkaEnabled { get { return Core.initializeXml.TryGetEneschopenkaEnable(); } }


		public static eNeschopenkaSender Epn { get; set; } = null;

		public static int DbVersion
		{
			get
			{
				// Returns 0 when Core is null or the lookup fails, because
				// TryGetEneschopenkaVersion resets its out value to 0 first.
				int ver = 0;
				if (Core != null)
					Core.initializeXml.TryGetEneschopenkaVersion(out ver);
				return ver;
			}
		}


		public static bool CsszOffline { get; set; } = false;
		public static bool CsszUserCancel { get; set; } = false;
		public static bool ValvivexOffline { get; set; } = false;

		public static string BaseUri { get; } = "https://{0}:{1}/eneschopenka/";

		public static string XsdVersion { get { return "1.14.0"; } }
		public static string ThisVersion { get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }


		public static string GetUrl()
		{
			string url = "";
			if (Core != null)
				url = Core.ServerPort == "8080" ? $"http://{Core.ServerName}:{Core.ServerPort}/eneschopenka/" : string.Format(BaseUri, Core.ServerName, Core.ServerPort);
			return url;
		}


        public static User User { get; set; } = null;
        public static bool QueueRunning { get; set; } = false;
        public static DateTime QueueLastLoop { get; set; }


        public static bool BISmode { get; set; } = false;

		public static IntPtr DlgOwner { get; set; } = IntPtr.Zero;

		public static System.Threading.SynchronizationContext SynchronizationContext { get; set; } = null;

        public static int ValvivexSrvTimeout { get; set; } = 120000;

        private static int _WarVersion = 0;

        /// <summary>
        /// Verze serveru...
        /// </summary>
        public static int WarVersion
		{
			get
			{
				// 0 means not yet fetched, so the server is queried again on every read until a
				// non-zero value comes back. AIS types "AMICUS" and "DENTIST", or a disabled
				// module, always return the cached value without a query.
				if (_WarVersion == 0 && Core.initializeXml.TryGetEneschopenkaEnable() && Core.AisType != "AMICUS" && Core.AisType != "DENTIST")
				{
					using (WsServices ws = new WsServices(1500))
						_WarVersion = ws.WarVersion(GetUrl());
				}
				return _WarVersion;
			}
			// Assigning replaces the cached value; assigning 0 makes the next read query the
			// server again.
			set { _WarVersion = value; }
		}

		public static string GetVersion()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		public static string GetAssemblyVersion() {
            return System.Reflection.Assembly.GetExecutingAssembly().FullName.Split(',')[1].Split('=')[1];
        }

        public static bool ShowErrorRequested { get; set; } = true;
    }
}
