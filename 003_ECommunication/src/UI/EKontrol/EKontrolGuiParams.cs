/*
 * Gives the form base classes GUI settings that are read from the module settings singleton on
 * every access. FormScalingFactor is taken as a percentage, so 125 becomes 1.25.
 */
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;
using ECommunication.EKontrol;

namespace ECommunication.UI.EKontrol
{
    internal class EKontrolGuiParams : IGuiParams
    {
        #region IGuiParams Members
        public float CustomScalingFactor { get { return EKontrolModuleSettings.Instance.FormScalingFactor / 100f; } }

        public string DefaultHelpUrl { get { return EKontrolModuleSettings.Instance.DefaultHelpUrl; } }

        public ICriticalExceptionResolver CriticalExceptionResolver
        {
            get { return EKontrolModuleSettings.Instance.CriticalExceptionResolver; }
        }

        public IUserPreferencesPersistor UserPreferencesPersistor { get { return EKontrolModuleSettings.Instance.UserPreferences; } }
        #endregion
    }
}
