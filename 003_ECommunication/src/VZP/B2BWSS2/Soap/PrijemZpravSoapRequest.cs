/*
 * Request for the prijemZprav operation. Like the potvrzeniZprav request, it carries the given
 * message ids as idOdpovedi.
 */
using System.IO;
using ECommunication.VZP.B2BWSS2.XSD;
namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class prijemZpravSoapRequest: SoapOutgoingMessage<PrijemZpravPozadavekTyp>
	{
		public prijemZpravSoapRequest() : base("http://www.gem.com/b2b/wss/2/prijemZprav/process", null) {}
		public prijemZpravSoapRequest(string url, string[] messageIds)
			: base("http://www.gem.com/b2b/wss/2/prijemZprav/process", url)
		{
			// The array is assigned directly, and null or empty is not checked here.
			this.ParameterObject.idOdpovedi =  messageIds;
		}
		override public void WriteToStream(Stream stream) {this.WriteToStream(stream, false);}
	}
}
