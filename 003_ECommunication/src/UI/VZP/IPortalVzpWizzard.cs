/*
 * Internal wizard contract for the VZP portal. Initialize takes an insurer code and an optional
 * name, and CreateRequest builds a PortalVZPRequest for a code. Run executes the request under an
 * optional owner window and returns an IServerResponse. ModifySettings edits that insurer's
 * settings.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
	internal interface IPortalVzpWizzard
	{
		void Initialize(
			string hicCode,
			[Optional]string hicName);

		PortalVZPRequest Request { get; }

		string HealthInsuranceCompanyCode { get; }

		string HealthInsuranceCompanyName { get; set; }
		
		string User { get; set; }

		string HealthCareProviderCode { get; set; }

		IServerResponse Response { get; }

		PortalVzpSettings Settings { get; set; }

		ApplicationSettings ApplicationSettings { get; }

		PortalVZPRequest CreateRequest(string hicCode);

		IServerResponse Run(
			[Optional]IntPtr dlgOwnerHandle);

		DialogResult ModifySettings(
			string hicCode,
			[Optional]IntPtr dlgOwnerHandle);

		bool SupportsHic(string hicCode);
	}
}
