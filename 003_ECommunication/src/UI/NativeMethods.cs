/*
 * The class declares the user32 functions and structures that the module's windows call through
 * P/Invoke: window device contexts, messages with a string lParam, mouse-leave tracking and window
 * update locking. The structs use sequential layout, so their fields map in order onto the native
 * ones. The LockWindowUpdate wrapper turns a missing entry point into false instead of an
 * exception.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ECommunication.UI
{
    /// <summary>
    /// Volani user32, ktera pouzivaji okna modulu.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// RECT stores edges rather than a size; for example, Rectangle(10, 20, 30, 40) becomes
        /// left 10, top 20, right 40 and bottom 60, and ToRectangle turns these back into the same
        /// rectangle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left, top, right, bottom;

            public RECT(Rectangle r)
            {
                left = r.Left; top = r.Top; right = r.Right; bottom = r.Bottom;
            }

            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(left, top, right, bottom);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NCCALCSIZE_PARAMS
        {
            /// <summary>
            /// rgrc is marshalled inline as exactly three RECTs, so the array must hold three
            /// elements when it is passed to native code.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public RECT[] rgrc;
            public IntPtr lppos;
        }

        /// <summary>
        /// The values are flags and can be combined, for example TME_LEAVE | TME_NONCLIENT to track
        /// the mouse leaving the non-client area.
        /// </summary>
        [Flags]
        public enum TME : uint
        {
            TME_LEAVE = 0x00000002,
            TME_NONCLIENT = 0x00000010
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TRACKMOUSEEVENT
        {
            /// <summary>
            /// Win32 requires cbSize to hold the size of the structure before TrackMouseEvent is
            /// called.
            /// </summary>
            public uint cbSize;
            public TME dwFlags;
            public IntPtr hWnd;
            public uint dwHoverTime;
        }

        /// <summary>
        /// The DC covers the whole window, including the non-client area, and must be released with
        /// ReleaseDC for the same window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetWindowDC(HandleRef hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(HandleRef hWnd, IntPtr hDC);

        /// <summary>
        /// The string lParam is marshalled as Unicode, which matches the wide-character form of
        /// SendMessage.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(HandleRef hWnd, uint msg, uint wParam, string lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool TrackMouseEvent(ref TRACKMOUSEEVENT lpEventTrack);

        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool LockWindowUpdateNative(IntPtr hWndLock);

        /// <summary>
        /// Mono's user32 has no LockWindowUpdate: there the window is just not locked (false).
        /// </summary>
        public static bool LockWindowUpdate(IntPtr hWndLock)
        {
            try
            {
                return LockWindowUpdateNative(hWndLock);
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
