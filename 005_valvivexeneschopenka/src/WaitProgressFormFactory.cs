using System.Threading;
using System.Windows.Forms;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Čekací okno s průběhem pro sestavení případu: okno (waitFormMulti) existuje vždy, protože do něj
    /// pracovní vlákno hlásí průběh
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WaitProgressFormFactory : WaitFormFactory
    {
        public WaitMultiForm waitFormMulti { get { return form; } }

        public WaitProgressFormFactory(IWin32Window parent, bool show)
            : base(new CancellationTokenSource(), parent, show)
        {
            if (form == null)
                CreateForm();
            var handle = form.Handle;
        }
    }
}
