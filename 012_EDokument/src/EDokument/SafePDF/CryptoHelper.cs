using System;
using EDokument.Tools.UI.Common;

namespace EDokument.SafePDF
{
    /// <summary>
    /// Attaching cryptographic dialogs to the correct window.
    /// </summary>
    /// <remarks>
    /// It is okay for opening multiple time in one process.
    /// </remarks>
    public static class CryptoHelper
    {
        /// <summary>
        /// Sets the owner for all cryptographic dialogs.
        /// </summary>
        /// <param name="dlgOwnerHandle">Handle of the owner window.</param>
        internal static void SetCryptoDialogsOwner(IntPtr dlgOwnerHandle)
        {
            IntPtr pUsed = IntPtr.Zero;
            try
            {
                // CryptSetProvParam takes a pointer to the handle, so the handle is copied into
                // unmanaged memory, which is always freed afterwards.
                pUsed = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(dlgOwnerHandle));
                System.Runtime.InteropServices.Marshal.StructureToPtr(dlgOwnerHandle, pUsed, false);
                // A null provider handle with PP_CLIENT_HWND sets the owner process-wide.
                if (!NativeMethods.CryptSetProvParam(IntPtr.Zero, NativeMethods.PP_CLIENT_HWND, pUsed, 0))
                {
                    throw new System.Security.Cryptography.CryptographicException(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                if (pUsed != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pUsed);
                }
            }
        }
    }
}
