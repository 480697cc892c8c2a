using System;

using ECommunicationServer.Configuration;

namespace ECommunicationServer
{
	/// <summary>
	/// Nastavení klienta eKontroly (AIS je předává jako XML).
	/// </summary>
	[Serializable]
	public class ClientSettings
	{
		public ClientCommunicationSettings CommunicationSettings { get; set; } = new ClientCommunicationSettings();

		public ClientSettings Clone()
		{
			ClientSettings c = (ClientSettings)MemberwiseClone();
			c.CommunicationSettings = CommunicationSettings?.Clone();
			return c;
		}
	}
}
