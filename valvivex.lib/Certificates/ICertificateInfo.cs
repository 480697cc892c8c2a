using System.Runtime.InteropServices;

namespace valvivex.lib.Certificates
{
	/// <summary>
	/// Identifikace certifikatu vydavatelem a seriovym cislem.
	/// </summary>
	[ComVisible(true)]
	public interface ICertificateInfo
	{
		string Issuer { get; }

		string SerialNumber { get; }
	}
}
