using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECommunication.UI.Html
{
	/// <summary>
	/// Managed declaration of the COM IOleCommandTarget interface; the GUID and method order must
	/// match its layout.
	/// </summary>
	[ComImport]
	[Guid("B722BCCB-4E68-101B-A2BC-00AA00404770")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	internal interface IOleCommandTarget
	{
		/// <summary>
		/// PreserveSig returns the HRESULT as an int instead of throwing, so callers must check it.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int QueryStatus(
			[In]IntPtr pguidCmdGroup,
			[In]UInt32 cCmds,
			[In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]OLECMD[] prgCmds,
			[In, Out]IntPtr pCmdText);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int Exec(
			[In]IntPtr pguidCmdGroup,
			[In]OLECMDID nCmdID,
			[In]OLECMDEXECOPT nCmdexecopt,
			[In]ref object pvaIn,
			[In, Out]ref object pvaOut);
	}

	internal enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_DODEFAULT = 0,  // Execute cmd with default behavior
		OLECMDEXECOPT_PROMPTUSER = 1,  // Execute cmd after prompting user
		OLECMDEXECOPT_DONTPROMPTUSER = 2,  // Execute cmd without prompting user
		OLECMDEXECOPT_SHOWHELP = 3   // Display help, don't execute cmd
	}

	/// <summary>
	/// Flags combine bitwise, e.g. supported and enabled is 0x1 | 0x2 = 0x3.
	/// </summary>
	internal enum OLECMDF : uint
	{
		SUPPORTED = 0x00000001,     // The command is supported by the object (Exec or QueryStatus).
		ENABLED = 0x00000002,     // The command is enabled.
		LATCHED = 0x00000004,     // The command is latched (toggle buttons).
		NINCHED = 0x00000008,     // The command is ninched (ie, in the indeterminate state).
	}
}
