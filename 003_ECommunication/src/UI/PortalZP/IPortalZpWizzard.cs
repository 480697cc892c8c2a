/*
 * Internal wizard contract for a portal request. Initialize or CreateRequest builds a
 * PortalZpRequest for a purpose and an insurer code, and both default to code page 28592 when none
 * is given. Run executes the request under an optional owner window handle and returns the server
 * response. ModifySettings edits that insurer's settings.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECommunication.PortalZP;

namespace ECommunication.UI.PortalZP
{
	internal interface IPortalZpWizzard
	{
		void Initialize(
			PortalZpRequestPurpose requestPurpose, 
			string hicCode,
			[Optional]string hicName,
			[Optional]string requestUniqueId,
			int requestCodePage = 28592);

		PortalZpRequest Request { get; }

		string HealthInsuranceCompanyCode { get; }

		string HealthInsuranceCompanyName { get; set; }

		string User { get; set; }

		string HealthCareProviderCode { get; set; }

		PortalZpResponse Response { get; }

		PortalZpSettings Settings { get; set; }

		ApplicationSettings ApplicationSettings { get; }

		PortalZpRequest CreateRequest(
			PortalZpRequestPurpose purpose,
			string hicCode,
			[Optional]string hicName,
			[Optional]string uniqueId,
			int codePage = 28592);

		IServerResponse Run([Optional]IntPtr dlgOwnerHandle);

		DialogResult ModifySettings(
			string hicCode, 
			[Optional]IntPtr dlgOwnerHandle);

		/// <summary>
		/// Reports whether this wizard handles the given insurer code.
		/// </summary>
		bool SupportsHic(string hicCode);
	}
}
