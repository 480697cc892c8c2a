using System;
using System.Threading;
using System.Windows.Forms;

namespace valvivex.eRecept
{
    /// <summary>
    /// Čekání na dokončení komunikace: s oknem WaitFrm (jen když se má zobrazit), jinak bez okna.
    /// ShowDialog se vrátí po Close.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WaitFormFactory : IDisposable
    {
        public CancellationTokenSource tokenSource { get; }

        private readonly IWin32Window owner;
        private readonly WaitFrm form;
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        public WaitFormFactory(CancellationTokenSource token, IWin32Window owner, bool show)
        {
            tokenSource = token ?? new CancellationTokenSource();
            this.owner = owner;
            if (show)
            {
                form = new WaitFrm();
                // A Close that came before the window was shown closes it at once.
                form.Shown += (s, e) => { if (done.WaitOne(0)) form.Close(); };
            }
        }

        public void ShowDialog()
        {
            if (form == null)
                done.WaitOne();
            else if (!done.WaitOne(0))
            {
                if (owner == null || owner.Handle == IntPtr.Zero)
                    form.ShowDialog();
                else
                    form.ShowDialog(owner);
            }
        }

        public void Close()
        {
            done.Set();
            if (form != null && form.IsHandleCreated)
                form.BeginInvoke((Action)form.Close);
        }

        public void Dispose()
        {
            form?.Dispose();
            done.Close();
        }
    }
}
