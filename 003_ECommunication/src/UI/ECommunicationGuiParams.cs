/*
 * Supplies the shared window parameters by reading ApplicationSettings.Instance on every property
 * access, so changed settings apply without rebuilding this object.
 */
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI
{
    /// <summary>
    /// Parametry oken modulu, ctene z ApplicationSettings pri kazdem pristupu.
    /// </summary>
    internal class ECommunicationGuiParams : IGuiParams
    {
        /// <summary>
        /// The setting is a percentage, so 125 becomes a factor of 1.25.
        /// </summary>
        public float CustomScalingFactor { get { return ApplicationSettings.Instance.FormScalingFactor / 100f; } }

        public string DefaultHelpUrl { get { return ApplicationSettings.Instance.DefaultHelpUrl; } }

        public ICriticalExceptionResolver CriticalExceptionResolver { get { return ApplicationSettings.Instance.CriticalExceptionResolver; } }

        public IUserPreferencesPersistor UserPreferencesPersistor { get { return ApplicationSettings.Instance.UserPreferences; } }
    }
}
