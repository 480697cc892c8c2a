/*
 * COM-visible contract for a control that runs an operation asynchronously. Open receives client
 * settings and initial data as XML COM streams. BeginAsyncOperation starts a request,
 * PopAsyncResult polls for a response stream, CancelAsync stops the operation and ShowResults
 * displays the outcome. A notification display, a critical-exception resolver and a local
 * persistor supplied by the host plug in through properties.
 */
using VALVIVEX.Tools;
using System.Runtime.InteropServices.ComTypes;
using ECommunication.EKontrol;
using ECommunicationServer.Persistence;
using System.Runtime.InteropServices;

namespace ECommunication.UI.EKontrol
{
	[Guid("93895563-C295-45D9-B779-EE5CFE963BC0")]
	[ComVisible(true)]
	public interface ITaskProgressCtrl
	{
		void Open(IStream xmlClientSettings, IStream xmlInitData);
		void BeginAsyncOperation(IStream xmlOperationRequest);
		bool PopAsyncResult(out IStream operationResponse);
		void CancelAsync();
		void ShowResults();

		INotificationDisplay NotificationDisplay
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		bool IsInitialized { get; }

		ICriticalExceptionResolver CriticalExceptionResolver { get; set; }

		IEKontrolPersistor LocalPersistor
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// Builds the local persistor from an assembly-qualified type name and a connection string,
		/// as an alternative to assigning LocalPersistor.
		/// </summary>
		void CreateLocalPersistorByName(string assemblyQualifiedName, string connectionString);
	}
}
