/*
 * Registers this assembly as a Windows service that runs under LocalSystem and starts
 * automatically, and provides helpers that uninstall any existing registration before installing
 * through ManagedInstallerClass.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace ECommunicationServerService
{
	[RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer
	{
		public Installer()
		{
			this.InitializeComponent();
			var serviceProcessInstaller = new ServiceProcessInstaller();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
			Installers.Add( serviceProcessInstaller );
			var serviceInstaller = new ServiceInstaller();
			serviceInstaller.ServiceName = "valvivex.ecommunication-1";
			serviceInstaller.StartType = ServiceStartMode.Automatic;
			Installers.Add( serviceInstaller );
		}

		internal static void InstallService()
		{
			// Uninstalling first means each install starts from an unregistered service.
			UninstallService();
			ManagedInstallerClass.InstallHelper( new string[] { Assembly.GetExecutingAssembly().Location } );
		}
		internal static void UninstallService()
		{
            if ( IsServiceInstalled() )
            {
    			// The "/u" argument makes InstallHelper uninstall instead of install.
    			ManagedInstallerClass.InstallHelper( new string[] { "/u", Assembly.GetExecutingAssembly().Location } );
            }
		}

        static private bool IsServiceInstalled()
		{
			// Matches the exact service name set in the constructor, so the two strings must
			// change together.
			return System.Array.Exists(
				ServiceController.GetServices(),
				(S) => S.ServiceName == "valvivex.ecommunication-1" );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) components.Dispose( );
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;
	}
}
