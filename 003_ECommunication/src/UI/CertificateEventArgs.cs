using System.ComponentModel;
using valvivex.lib.Certificates;

namespace ECommunication.UI
{
	/// <summary>
	/// Argumenty udalosti nad certifikatem (vyber, zobrazeni, vyjmuti): Cancel zrusi akci,
	/// Handled rika, ze ji obsluha provedla sama (pri vyberu dosadi Certificate).
	/// </summary>
	public class CertificateEventArgs : CancelEventArgs
	{
		public CertificateEventArgs(ICertificateInfo certificate)
		{
			Certificate = certificate;
		}

		public ICertificateInfo Certificate { get; set; }

		public bool Handled { get; set; }
	}
}
