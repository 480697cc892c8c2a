/*
 * Wizard page that sends one prepared SOAP request on a background worker, using the
 * authentication certificate for the connection. The host sets Request, AuthenticationCertificate
 * and SecurityProtocol, then calls SendRequest. On success the parsed reply is stored in Response
 * and Next is raised; any exception raises Error instead.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using VALVIVEX.Tools.Certificates;
using ECommunication.UI.PVZP;
using ECommunication.VZP;
using ECommunication.VZP.B2BWSS2.Soap;
using ECommunication.VZP.Soap;

namespace ECommunication.UI.VZP.Update
{
	/// <summary>
	/// Stranka pruvodcu nastaveni uctu B2B: na pozadi posle podepsanou zpravu (nastaveniB2BUctu)
	/// s pristupovym certifikatem spojeni; s odpovedi jde dal (Next), chyba spojeni je Error.
	/// </summary>
	internal class WizzardSendingControl : WizzardBaseContentControl
	{
		private readonly Label lblState = new Label { Dock = DockStyle.Fill };
		private readonly BackgroundWorker backgroundSender = new BackgroundWorker();

		public WizzardSendingControl()
		{
			Controls.Add(lblState);
			backgroundSender.DoWork += backgroundSender_DoWork;
			backgroundSender.RunWorkerCompleted += backgroundSender_RunWorkerCompleted;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SoapOutgoingMessage Request { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Certificate AuthenticationCertificate { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SecurityProtocolType SecurityProtocol { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPortalVzpSubmissionSoapResponse Response { get; private set; }

		public bool IsAsyncProcessing
		{
			get { return backgroundSender.IsBusy; }
		}

		public event EventHandler<ThreadExceptionEventArgs> Error;

		/// <summary>
		/// Clears the previous Response first, so it stays null after a failed send; calling this
		/// while IsAsyncProcessing is true makes RunWorkerAsync throw.
		/// </summary>
		public void SendRequest()
		{
			Response = null;
			lblState.Text = "Odesílám požadavek...";
			backgroundSender.RunWorkerAsync();
		}

		private void backgroundSender_DoWork(object sender, DoWorkEventArgs e)
		{
			// Zero leaves the process-wide protocol setting alone; any other value changes it for
			// every later connection in the process, not just this one.
			if (SecurityProtocol != 0)
				ServicePointManager.SecurityProtocol = SecurityProtocol;
			CommunicationSession session = new CommunicationSession() { ClientCertificate = AuthenticationCertificate == null ? null : AuthenticationCertificate.InnerCertificate };
			byte[] data = session.Send(Request);
			// The reply type follows the request type: an odesliZpravu request gets an
			// odesliZpravu response, and anything else is parsed as odeslaniZprav.
			if (Request is odesliZpravuSoapRequest)
				e.Result = new odesliZpravuSoapResponse(data);
			else
				e.Result = new odeslaniZpravSoapResponse(data);
		}

		private void backgroundSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Exceptions from DoWork, network failures included, arrive here on the UI thread; the
			// label shows the message and Next is not raised.
			if (e.Error != null)
			{
				lblState.Text = e.Error.Message;
				if (Error != null)
					Error(this, new ThreadExceptionEventArgs(e.Error));
				return;
			}
			Response = (IPortalVzpSubmissionSoapResponse)e.Result;
			lblState.Text = string.Empty;
			OnNext(EventArgs.Empty);
		}
	}
}
