/*
 * Progress dialog shown during a long-running operation. Setting Progress switches the bar between
 * marquee mode for 0 and continuous mode. Positive values also go to RefreshProgress, which
 * estimates the remaining time from the first reported value and its time. SaveCall lets other
 * threads run UI updates on the form's thread.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.eneschopenka.logger;
using Application = System.Windows.Application;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Formulář zobrazující okna s animací při zpracování daného vstupu
    /// </summary>
    public partial class WaitMultiForm : Form
    {
        private const int CP_NOCLOSE_BUTTON = 0x200;

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private DateTime? _firstProgressTime { get; set; }
        private int _firstProgressValue { get; set; }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                // Adds the window class style that disables the title-bar close button, so the
                // form is left through its own buttons.
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        private int _progress = 0;

        /// <summary>
        /// Hodnota progresbaru
        /// </summary>
        public int Progress
        {
            get { return this._progress; }
            set
            {
                this._progress = value;

                pbPrubeh.Style = value == 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
                // ProgressBar.Value throws when the value lies outside Minimum..Maximum.
                pbPrubeh.Value = value;

                if (value > 0)
                {
                    this.RefreshProgress();
                }
            }
        }

        public void SaveCall(MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the action on the UI thread and returns before it runs; on
                // the UI thread the action runs at once.
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public WaitMultiForm()
        {
            Logger.Method(MethodBase.GetCurrentMethod());

            this.InitializeComponent();
            this.imgWait.BackColor = Color.Transparent;
            this.btnOffline.Enabled = Globals.WarVersion > 0;

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        private void RefreshProgress()
        {
            this.pbPrubeh.Style = ProgressBarStyle.Continuous;

            // The first positive value only records the baseline, so no estimate is shown until a
            // later call.
            if (!this._firstProgressTime.HasValue)
            {
                this._firstProgressTime = DateTime.UtcNow;
                this._firstProgressValue = this.pbPrubeh.Value;
                return;
            }

            var t = DateTime.UtcNow - this._firstProgressTime.Value;
            var proc = (((pbPrubeh.Value - this._firstProgressValue) * 100) / pbPrubeh.Maximum);

            if (t > TimeSpan.Zero && proc > 0)
            {
                // Remaining time = (100 − percent done since the baseline) × time per percent.
                // With Maximum 100, a baseline of 10 and a value of 30 after 20 s, proc is 20 and
                // 80 × 1 s = 80 s; a result of 80.3 s rounds up to 81 s and shows as 00:01:21.
                var msr = (100 - proc) * (t.Ticks / proc);

                // Zaokrouhlime na sekundy nahoru
                msr = TimeSpan.TicksPerSecond * (msr / TimeSpan.TicksPerSecond + Math.Sign(msr % TimeSpan.TicksPerSecond));

                var zbyvaOdhad = TimeSpan.FromTicks(msr);
                lblTimeRemaining.Visible = true;
                lblTimeRemaining.Text = $"Zůstává odhadem: {zbyvaOdhad}";
            }
            else
            {
                lblTimeRemaining.Text = String.Empty;
            }
        }
    }
}
