/*
 * Callback for request header changes; the sender is marshaled as a COM interface.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.UI.SOLBEDEX
{
	internal interface IPortalSolbedexWizzardEvents
	{
		void RequestHeaderChanged([MarshalAs(UnmanagedType.Interface)] object sender, EventArgs e);
	}
}
