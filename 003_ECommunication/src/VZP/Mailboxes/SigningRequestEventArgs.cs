/*
 * Carries the outgoing SOAP message and the signing certificate to SigningRequest handlers. The
 * constructor rejects null for either with ArgumentNullException, and both stay read-only
 * afterwards. Being a CancelEventArgs, it also carries a Cancel flag.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;
using ECommunication.VZP.Soap;

namespace ECommunication.VZP.Mailboxes
{
	internal class SigningRequestEventArgs : CancelEventArgs
	{
		private SoapOutgoingMessage _message;
		private X509Certificate2 _certificate;

		public SigningRequestEventArgs(SoapOutgoingMessage message, X509Certificate2 certificate)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			_message = message;
			_certificate = certificate;
		}

		public SoapOutgoingMessage Message
		{
			get { return _message; }
		}

		public X509Certificate2 Certificate
		{
			get { return _certificate; }
		}
	}
}
