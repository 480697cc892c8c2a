using VALVIVEX.Tools.UI.Common;
using ECommunication.BatchExport;

namespace ECommunication.UI.BatchExport
{
    /// <summary>
    /// Vazby ovladacu na nastaveni exportu davek.
    /// </summary>
    internal class BatchExportSettingsCmp : BindableComponent<BatchExportSettings>
    {
    }
}
