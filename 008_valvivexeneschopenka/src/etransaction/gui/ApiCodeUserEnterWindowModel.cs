/*
 * Serves as the view model for entering the user's connection code (API key) in the enrollment
 * window. It hands the entered code to its parent through SetUserApicode. It takes the system code
 * and name from the same parent. It also keeps the latest server status that the parent pushes in.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.lib;

namespace valvivex.eneschopenka.etransaction.gui
{
	/// <summary>
	/// Only SaveButtonClick changes anything outside this object. It does so through the parent,
	/// which sends the code to the integration service and then refreshes.
	/// </summary>
	public class ApiCodeUserEnterWindowModel : IModel, INotifyPropertyChanged, IIntegrationSystemAware
	{
		private readonly IApiCodeUserEnterControlModelParent parent;
		private EnrollUserAndWorkspaceOutputWrapper serverStatus;

		public ApiCodeUserEnterWindowModel(IApiCodeUserEnterControlModelParent parent)
		{
			this.parent = parent;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string ApiCode { get; set; }
		
		/// <summary>
		/// The system code and name are read from the parent on each access and are not cached.
		/// </summary>
		public string IntegrationSystemCode => parent.IntegrationSystemCode;

		public string SystemName => parent.SystemName;
		public Visibility Visibility => Visibility.Visible;

		public void Init(Dispatcher dispatcher)
		{
			
		}

        public void SaveButtonClick()
		{
			parent.SetUserApicode(ApiCode);
		}

		internal void UpdateServerStatus(EnrollUserAndWorkspaceOutputWrapper serverStatus)
		{
			// The parent's UpdateStatus pushes each successful status here.
			this.serverStatus = serverStatus;
			foreach (var f in new string[] { })
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(f));
			}
		}

		public interface IApiCodeUserEnterControlModelParent : IIntegrationSystemAware
		{
			void SetUserApicode(string apiCode);
		}
	}
}
