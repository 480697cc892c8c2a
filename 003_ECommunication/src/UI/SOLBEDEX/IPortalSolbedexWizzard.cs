/*
 * Internal wizard contract for the SOLBEDEX portal. Here the caller sets the request directly, and
 * Run returns nothing, so results are read from Response.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ECommunication.SOLBEDEX;

namespace ECommunication.UI.SOLBEDEX
{
	internal interface IPortalSolbedexWizzard
	{
		PortalSolbedexRequest Request { get; set; }

		PortalSolbedexResponse Response { get; }

		PortalSolbedexSettings Settings { get; set; }

		ApplicationSettings ApplicationSettings { get; }

		void Run(IntPtr dlgOwnerHandle);

		DialogResult ModifySettings(string hicCode, [Optional]IntPtr dlgOwnerHandle);

		bool SupportsHic(string hicCode);
	}
}
