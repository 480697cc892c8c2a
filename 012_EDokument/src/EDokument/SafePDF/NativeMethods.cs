/*
 * Declares the advapi32 CryptSetProvParam import with SetLastError, so the error behind a false
 * result can be read with Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace EDokument.SafePDF
{
    internal static class NativeMethods
    {
        /// <summary>Okno vlastníka dialogů CSP (PIN).</summary>
        internal const int PP_CLIENT_HWND = 1;

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool CryptSetProvParam(IntPtr hProv, int dwParam, IntPtr pbData, int dwFlags);
    }
}
