using System;
using VALVIVEX.Tools;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using ECommunication.Configuration;

namespace ECommunication.EKontrol
{
    /// <summary>
    /// ECommunication.dll objects starter.
    /// </summary>
    [ComVisible(true)]
    [Guid("A6C7BD20-D29E-4279-939F-BE1F43A4F8B8")]
    public interface IComEKontrolStarter
    {
        /// <summary>
        /// Opens session between client app and eKontrol.
        /// </summary>
        /// <param name="xmlClientSettings">Client application settings xml.</param>
        /// <param name="xmlInitData">Client application init.xml data.</param>
        void Open(IStream xmlClientSettings, IStream xmlInitData);

        /// <summary>
        /// Executes synchronous client operation.
        /// </summary>
        /// <param name="xmlOperationRequest">Operation request.</param>
        /// <param name="xmlOperationResponse">Operation response.</param>
        /// <param name="hwnd32">32-bit window handle. If 0, window handle of the host will be used.</param>
        void SyncOperation(IStream xmlOperationRequest, out IStream xmlOperationResponse, int hwnd32);

        /// <summary>
        /// RPC.
        /// </summary>
        string BeginAsyncOperation(IStream xmlOperationRequest);

        /// <summary>
        /// RPC.
        /// </summary>
        bool PopAsyncResult(string asyncCookie, out IStream xmlOperationResponse);

        /// <summary>
        /// RPC.
        /// </summary>
        bool CancelAsync(string asyncCookie);

        /// <summary>
        /// Closes session between client application and eKontrol.
        /// </summary>
        void Close();

        /// <summary>
        /// Gets or sets database connection object (e.g. ADODB.Connection or IDbConnection)
        /// ECommunication (book of submissions) will use this connection for database access
        /// if this mechanism is supported on backend.
        /// </summary>
        object DatabaseConnectionObject
        {
            // Marshalled as a plain COM interface so that both ADO and .NET connection objects can
            // pass through.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Object for informing client UI of operation state.
        /// </summary>
        INotificationDisplay NotificationDisplay
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Has Open() been called successfully.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Show bubble (used by external program to show info output)
        /// </summary>
        /// <param name="xmlOperationResponse"></param>
        void ShowBubble(IStream xmlOperationResponse);

        /// <summary>
        /// Gets current client settings.
        /// </summary>
        /// <returns>Current settings.</returns>
        IStream GetClientSettings();

        /// <summary>
        /// Sets new client settings.
        /// </summary>
        /// <param name="stream">New client settings.</param>
        void SetClientSettings(IStream stream);

        /// <summary>
        /// Shows configuration dialog.
        /// </summary>
        /// <param name="dlgOwnerHandle32">32-bit handle of the dialog's owner. If 0, the handle of host is used (OwnerHandle32 property).</param>
        void ShowConfiguration(int dlgOwnerHandle32);

        /// <summary>
        /// Shows the cache history.
        /// </summary>
        /// <param name="dlgOwnerHandle32">32-bit handle of the dialog's owner. If 0, the handle of host is used (OwnerHandle32 property).</param>
        /// <param name="filterXml">Filter xml.</param>
        /// <param name="showFilterFirst">Whether the filter is shown first.</param>
        void ShowCacheHistory(int dlgOwnerHandle32, IStream filterXml, bool showFilterFirst);

        /// <summary>
        /// 32-bit handles keep the COM signature the same in 32-bit and 64-bit hosts; 0 means
        /// OwnerWindowHandle32.
        /// </summary>
        void CompareResults(int dlgOwnerHandle32, IStream xmlOperationResponse);

        /// <summary>
        /// Gets or sets 32-bit handle of the host application owner window. This property is considered as default
        /// in every XXXX32 method when called with handle==0.
        /// </summary>
        int OwnerWindowHandle32 { get; set; }

        /// <summary>
        /// Get or sets critical exception resolver.
        /// </summary>
        ICriticalExceptionResolver CriticalExceptionResolver
        {
            // Set before Open so that failures during opening can reach the resolver.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Creates local send server (serving directly in the client session).
        /// Call before Open().
        /// </summary>
        /// <param name="assemblyQualifiedName">Assembly qualified name</param>
        /// <param name="connectionString">Connection string used for new instance creation</param>
        void CreateLocalPersistorByName(string assemblyQualifiedName, string connectionString);

        /// <summary>
        /// Gets or sets whether the local server uses the test URLs of the remote server.
        /// </summary>
        bool LocalServerUsesTestUrls { get; set; }

        /// <summary>
        /// Opens session between client app and eKontrol.
        /// </summary>
        /// <param name="xmlClientSettings">Client application settings xml.</param>
        /// <param name="xmlInitData">Client application init.xml data.</param>
        void OpenXml(string xmlClientSettings, string xmlInitData);

        /// <summary>
        /// Executes synchronous client operation.
        /// </summary>
        /// <param name="xmlOperationRequest">Operation request.</param>
        /// <param name="hwnd32">32-bit window handle. If 0, window handle of the host will be used.</param>
        /// <returns>Operation response.</returns>
        string SyncOperationXml(string xmlOperationRequest, int hwnd32);
    }
}
