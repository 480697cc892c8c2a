using System;
using System.Runtime.InteropServices;

namespace ECommunication.UI.Html
{
	/// <summary>
	/// Managed declaration of the COM OLECMD structure used by IOleCommandTarget.QueryStatus.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct OLECMD
	{
		public UInt32 cmdID;
		public UInt32 cmdf;
	}
}
