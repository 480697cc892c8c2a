using System;
using System.Threading;
using System.Windows.Forms;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Čekací okno po dobu volání serveru: ShowDialog blokuje, dokud volání neskončí (Close z pracovního vlákna),
    /// tlačítko Přerušit zruší token (IsCanceled), tlačítko Offline zruší token a přepne do offline módu (IsOffline).
    /// Bez zobrazení okna ShowDialog jen čeká na Close.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WaitFormFactory : IDisposable
    {
        public CancellationTokenSource tokenSource { get; private set; }
        public bool IsCanceled { get; private set; }
        public bool IsOffline { get; private set; }

        protected WaitMultiForm form;
        private readonly IWin32Window parent;
        private readonly bool show;
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        public WaitFormFactory(CancellationTokenSource token, IWin32Window parent, bool show)
        {
            tokenSource = token ?? new CancellationTokenSource();
            this.parent = parent;
            this.show = show;
            if (show)
                CreateForm();
        }

        protected void CreateForm()
        {
            form = new WaitMultiForm();
            form.btnOffline.Click += (s, e) => { IsOffline = true; form.DialogResult = DialogResult.Abort; };
            form.Shown += (s, e) => { if (done.WaitOne(0)) form.DialogResult = DialogResult.OK; };
        }

        public void ShowDialog()
        {
            if (form == null || !show)
            {
                done.WaitOne();
                return;
            }
            if (done.WaitOne(0))
                return;
            IWin32Window owner = parent != null && parent.Handle != IntPtr.Zero ? parent : null;
            DialogResult result = form.ShowDialog(owner);
            if (result == DialogResult.Cancel || result == DialogResult.Abort)
            {
                IsCanceled = result == DialogResult.Cancel;
                tokenSource.Cancel();
            }
        }

        /// <summary>
        /// Volá se z vlákna, které dokončilo práci
        /// </summary>
        public void Close()
        {
            done.Set();
            if (form != null && form.IsHandleCreated)
                form.BeginInvoke((MethodInvoker)(() => { if (form.Visible) form.DialogResult = DialogResult.OK; }));
        }

        public void Dispose()
        {
            form?.Dispose();
            done.Dispose();
        }
    }
}
