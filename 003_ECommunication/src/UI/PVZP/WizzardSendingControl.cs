/*
 * Sending page: SendRequest stamps the workplace id into the request, builds a
 * CommunicationSession from Url, Credentials and the certificate digest, and hands it to a
 * BackgroundWorker. On the worker thread the request is validated, zipped and sent; the completion
 * handler then either shows the error and stays on the page, or stores Response and raises Next.
 * Back is disabled for the whole round trip.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using ECommunication.PVZP;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Stranka pruvodce PVZP, ktera na pozadi posle zip podani na portal. S odpovedi portalu jde dal
    /// (Next); chyba spojeni zustane na strance a vrati se zpet (Back) nebo se prerusi.
    /// </summary>
    internal class WizzardSendingControl : WizzardBaseContentControl
    {
        private readonly Label lblUrl = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label lblState = new Label { Dock = DockStyle.Fill };
        private readonly Button btnBack;
        private readonly BackgroundWorker backgroundSender = new BackgroundWorker();

        public WizzardSendingControl()
        {
            btnBack = WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty));
            Controls.Add(lblState);
            Controls.Add(lblUrl);
            Controls.Add(WizzardButtons.Create(btnBack, WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty))));
            backgroundSender.DoWork += backgroundSender_DoWork;
            backgroundSender.RunWorkerCompleted += backgroundSender_RunWorkerCompleted;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalPvzpRequest Request { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HcpId { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICredentials Credentials { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Url
        {
            // An empty label reads back as null, so setting null or "" both give null here.
            get { return lblUrl.Text.Length == 0 ? null : lblUrl.Text; }
            set { lblUrl.Text = value ?? string.Empty; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TrustedHttpsCertificateDigest { get; set; }

        public bool IsAsyncProcessing
        {
            // True while the background send runs; SendRequest must not be called again then,
            // since RunWorkerAsync throws on a busy worker.
            get { return backgroundSender.IsBusy; }
        }

        /// <summary>
        /// Odpoved portalu; null, dokud neprisla.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalPvzpResponse Response { get; private set; }

        /// <summary>
        /// Spusti odeslani a vrati se hned; odpoved prijde pres Next.
        /// </summary>
        public void SendRequest()
        {
            // Cleared first so a reader never sees the previous response while a new send is
            // running.
            Response = null;
            btnBack.Enabled = false;
            lblState.Text = "Odesílám podání...";
            // The workplace id of the login page names the zip (P_ICZ_ICO_...).
            Request.User.Pracoviste = HcpId;
            // The session is built on the UI thread and passed as the worker argument; the worker
            // itself reads only Request and HcpId from the page.
            CommunicationSession session = new CommunicationSession(Url);
            session.Credentials = Credentials;
            session.TrustedHttpsCertificateDigest = TrustedHttpsCertificateDigest;
            backgroundSender.RunWorkerAsync(session);
        }

        private void backgroundSender_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; an exception from Validate, CreateZipFile or Send is caught
            // by the worker and arrives as e.Error in the completion handler.
            Request.Validate();
            e.Result = ((CommunicationSession)e.Argument).Send(HcpId, Request.CreateZipFile());
        }

        private void backgroundSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Back comes back on in both outcomes, so after a failure the user can go back or
            // interrupt.
            btnBack.Enabled = true;
            if (e.Error != null)
            {
                lblState.Text = e.Error.Message;
                return;
            }
            Response = (PortalPvzpResponse)e.Result;
            OnNext(EventArgs.Empty);
        }
    }
}
