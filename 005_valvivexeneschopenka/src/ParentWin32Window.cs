/*
 * Wraps a raw window handle, passed as an int or IntPtr, as an IWin32Window so it can serve as a
 * dialog owner.
 */
using System;
using System.Windows.Forms;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class ParentWin32Window : IWin32Window
    {
        private IntPtr hwnd;

        public ParentWin32Window(int dlgOwner)
        {
            hwnd = new IntPtr(dlgOwner);
        }

        public ParentWin32Window(IntPtr dlgOwner)
        {
            hwnd = dlgOwner;
        }

        #region IWin32Window Members

        public IntPtr Handle => hwnd;

        #endregion
    }
}
