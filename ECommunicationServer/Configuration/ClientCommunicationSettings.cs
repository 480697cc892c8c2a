using System;

namespace ECommunicationServer.Configuration
{
	/// <summary>
	/// Jak klient eKontroly komunikuje: přímo se službami B2B (LocalServerSettings), nebo přes komunikační bránu.
	/// </summary>
	[Serializable]
	public class ClientCommunicationSettings
	{
		public bool UseGateway { get; set; }
		public string GatewayServer { get; set; }
		public bool GatewayIsValvivexServer { get; set; }
		public ServerSettings LocalServerSettings { get; set; } = new ServerSettings();

		public ClientCommunicationSettings Clone()
		{
			ClientCommunicationSettings c = (ClientCommunicationSettings)MemberwiseClone();
			c.LocalServerSettings = LocalServerSettings?.Clone();
			return c;
		}
	}
}
