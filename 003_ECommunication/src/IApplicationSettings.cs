/*
 * Declares the application-wide settings that COM clients set for the module: product and user
 * identity, UI rendering switches, storage, permissions and services. Storage is chosen either by
 * assigning Persistor or by naming a type for CreatePersistorByName.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Alcatraz;

namespace ECommunication
{
    /// <summary>
    /// Nastaveni modulu pro celou aplikaci (COM rozhrani ApplicationSettings).
    /// </summary>
    [ComVisible(true)]
    [Guid("C8E14B7A-5D29-4F63-A0B8-3E6C9D1F2A74")]
    public interface IApplicationSettings
    {
        ICriticalExceptionResolver CriticalExceptionResolver { get; set; }
        string DefaultDavka80ExportFolderNamePostfix { get; set; }
        string DefaultHelpUrl { get; set; }
        bool EnableVisualStyles { get; set; }
        int FormScalingFactor { get; set; }
        string HcpPersonName { get; set; }
        bool IsDebugMode { get; set; }
        /// <summary>
        /// Permissions has only a getter here, so callers can read the object but not replace it
        /// through this interface.
        /// </summary>
        IPermissions Permissions { get; }
        IPersistor Persistor { get; set; }
        string ProductName { get; set; }
        string ProductVersion { get; set; }
        bool UseCompatibleTextRendering { get; set; }
        string UserEmail { get; set; }
        string UserHcpCode { get; set; }
        string UserLicenceSerialNumber { get; set; }
        string UserName { get; set; }
        IAlcatrazService AlcatrazService { get; set; }
        string ProductCompany { get; set; }
        string ProductHelpline { get; set; }
        string CertificatesHelpUrl { get; set; }
        /// <summary>
        /// The Obsolete attribute makes code compiled against this method get a warning;
        /// CreatePersistorByName below takes the same two arguments.
        /// </summary>
        [Obsolete()]
        void CreateBookOfSubmissionsPersistorByName(string qualifiedTypeName, [Optional, DefaultParameterValue(null)] string connectionString);
        /// <summary>
        /// Optional with DefaultParameterValue lets COM callers omit connectionString, which then
        /// arrives as null.
        /// </summary>
        void CreatePersistorByName(string assemblyQualifiedName, [Optional, DefaultParameterValue(null)] string connectionString);
        void SetDemoAttributes(string warningText, string hyperlinkText, string hyperlinkUrl);
    }
}
