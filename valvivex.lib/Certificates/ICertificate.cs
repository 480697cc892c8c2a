/*
 * COM-visible certificate that adds subject, validity window, thumbprint and friendly name to
 * issuer and serial-number identification.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.lib.Certificates
{
	/// <summary>
	/// Certifikat s dobou platnosti.
	/// </summary>
	[ComVisible(true)]
	public interface ICertificate : ICertificateInfo
	{
		string Subject { get; }

		DateTime NotBefore { get; }

		DateTime NotAfter { get; }

		string Thumbprint { get; }

		string FriendlyName { get; }
	}
}
