/*
 * Supplies the GUI settings that the form template asks for through IGuiParams when it hosts
 * DocumentViewer. Every value sits in a static field, so all instances share one configuration,
 * and assigning a static property changes what every viewer form sees. The explicit interface
 * members only forward to those statics. The two service objects are created lazily with defaults
 * on first read.
 */
namespace valvivex.etransaction.support.DocumentViewerBase
{
    using System.IO.IsolatedStorage;
    using System.Windows.Forms;

    using valvivex.etransaction.support;

    using VALVIVEX.Tools;
    using VALVIVEX.Tools.UI.CriticalError;
    using VALVIVEX.Tools.UI.Common;

    public class DocumentViewerBaseGuiParams : IGuiParams
    {
        private static ICriticalExceptionResolver _criticalExceptionResolver = null;
        private static int formScalingFactor = 100;
        private static IUserPreferencesPersistor _userPreferencesPersistor = null;

        public static ICriticalExceptionResolver CriticalExceptionResolver
        {
            // The default resolver is built on the first read and reused afterwards. Assigning
            // null makes the next read build a fresh default.
            get { return _criticalExceptionResolver ?? (_criticalExceptionResolver = new DefaultCriticalExceptionResolver()); }
            set { _criticalExceptionResolver = value; }
        }
        public static string DefaultHelpUrl { get; set; }

        public static int FormScalingFactor
        {
            get { return formScalingFactor; }
            set { formScalingFactor = value; }
        }
        public static IUserPreferencesPersistor UserPreferencesPersistor
        {
            // The default store is the per-user isolated storage file
            // IntegrationDocumentViewer.xml. It loads that file as soon as it is created.
            get { return _userPreferencesPersistor ?? (_userPreferencesPersistor = new Preferences("IntegrationDocumentViewer.xml", true)); }
            set { _userPreferencesPersistor = value; }
        }

        ICriticalExceptionResolver IGuiParams.CriticalExceptionResolver
        {
            get { return CriticalExceptionResolver; }
        }
        float IGuiParams.CustomScalingFactor
        {
            // Converts a percentage to a factor: 100 gives 1.0 and 125 gives 1.25. The float cast
            // avoids integer division, which would turn 125/100 into 1.
            get { return FormScalingFactor / (float)100; }
        }
        string IGuiParams.DefaultHelpUrl
        {
            get { return DefaultHelpUrl; }
        }
        IUserPreferencesPersistor IGuiParams.UserPreferencesPersistor
        {
            get { return UserPreferencesPersistor; }
        }
    }
}
