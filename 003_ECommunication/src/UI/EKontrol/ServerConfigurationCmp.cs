using VALVIVEX.Tools.UI.Common;
using ECommunicationServer.Configuration;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Designer-placeable binding component for ServerSettings.
    /// </summary>
    internal class ServerConfigurationCmp : BindableComponent<ServerSettings>
    {
    }
}
