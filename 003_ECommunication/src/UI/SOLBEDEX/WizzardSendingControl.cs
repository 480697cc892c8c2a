/*
 * Sends the wizard's request in the background over the login session and hands the portal's
 * response to the next page. Set Request and Session before calling SendRequest. The worker calls
 * Send on the session passed as its argument. On success the result is stored in Response and the
 * page moves on with OnNext. On failure the page stays put, shows the exception message and
 * re-enables Back. IsAsyncProcessing reports whether the worker is busy, so a host can refuse to
 * leave or close the page during a send.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.SOLBEDEX;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Stranka pruvodce SOLBEDEX, ktera na pozadi posle podani v session prihlaseni. S odpovedi
    /// portalu jde dal (Next); chyba spojeni zustane na strance a vrati se zpet (Back) nebo se prerusi.
    /// </summary>
    internal class WizzardSendingControl : WizzardBaseContentControl
    {
        private readonly Label lblUrl = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label lblState = new Label { Dock = DockStyle.Fill };
        private readonly Button btnBack;
        private readonly BackgroundWorker backgroundSender = new BackgroundWorker();

        public WizzardSendingControl()
        {
            // The Back button is kept in a field so SendRequest can disable it while a send is in
            // flight.
            btnBack = WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty));
            Controls.Add(lblState);
            Controls.Add(lblUrl);
            Controls.Add(WizzardButtons.Create(btnBack, WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty))));
            // Runs on a worker thread and reads Request only when the worker starts. An exception
            // thrown by Send is captured by BackgroundWorker and arrives as e.Error in the
            // completed handler instead of escaping.
            backgroundSender.DoWork += (s, e) => e.Result = ((CommunicationSession)e.Argument).Send(Request);
            backgroundSender.RunWorkerCompleted += backgroundSender_RunWorkerCompleted;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalSolbedexRequest Request { get; set; }

        /// <summary>
        /// Session prihlaseni ze stranky prihlaseni.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommunicationSession Session { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Url
        {
            // An empty label maps back to null, so setting Url to null and reading it again
            // returns null.
            get { return lblUrl.Text.Length == 0 ? null : lblUrl.Text; }
            set { lblUrl.Text = value ?? string.Empty; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TrustedHttpsCertificateDigest { get; set; }

        public bool IsAsyncProcessing
        {
            get { return backgroundSender.IsBusy; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalSolbedexResponse Response { get; private set; }

        public void SendRequest()
        {
            // Clearing first means a failed retry never leaves the previous attempt's response
            // behind.
            Response = null;
            btnBack.Enabled = false;
            lblState.Text = "Odesílám podání...";
            // BackgroundWorker throws InvalidOperationException if this is called while a send is
            // still running.
            backgroundSender.RunWorkerAsync(Session);
        }

        /// <summary>
        /// Raised back on the UI thread that started the worker, so the labels and buttons can be
        /// touched directly.
        /// </summary>
        private void backgroundSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnBack.Enabled = true;
            if (e.Error != null)
            {
                lblState.Text = e.Error.Message;
                // Response stays null here. The user can go Back or interrupt, and no further page
                // is shown.
                return;
            }
            // Response is set before OnNext so the following page can read it as soon as
            // navigation happens.
            Response = (PortalSolbedexResponse)e.Result;
            OnNext(EventArgs.Empty);
        }
    }
}
