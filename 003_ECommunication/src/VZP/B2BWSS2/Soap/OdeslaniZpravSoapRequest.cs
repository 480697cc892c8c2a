/*
 * Builds the odeslaniZprav request. The full constructor validates its arguments and wraps the
 * payload as a single request entry under the given message type.
 */
using System;
using System.IO;
using ECommunication.VZP.B2BWSS2.XSD;
namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class odeslaniZpravSoapRequest: SoapOutgoingMessage<OdeslaniZpravPozadavekTyp>
	{
		public odeslaniZpravSoapRequest() : base("http://www.gem.com/b2b/wss/2/odeslaniZprav/process", null) {}
		public odeslaniZpravSoapRequest(string url, string subject, byte[] payload)
			: base("http://www.gem.com/b2b/wss/2/odeslaniZprav/process", url)
		{
			// An empty subject is rejected as well as a null one, both as ArgumentNullException.
			if (string.IsNullOrEmpty(subject)) throw new ArgumentNullException("subject");
			if (payload == null) throw new ArgumentNullException("payload");

			this.ParameterObject.typZpravy = subject;
			// Exactly one entry is sent, numbered with the string "1". The response's MessageID
			// reads back only the first returned entry.
			this.ParameterObject.pozadavek = new PozadavekTyp[1]{
                new PozadavekTyp(){
                    poradiPozadavku = "1",
                    obsahZpravy = payload
                }
			};
		}
		override public void WriteToStream(Stream stream) {this.WriteToStream(stream, false);}
	}
}
