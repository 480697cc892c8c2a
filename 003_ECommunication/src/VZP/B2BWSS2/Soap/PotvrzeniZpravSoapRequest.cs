/*
 * Request for the potvrzeniZprav operation, carrying the supplied message ids as its idOdpovedi
 * list.
 */
using System.IO;
using ECommunication.VZP.B2BWSS2.XSD;
namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class potvrzeniZpravSoapRequest: SoapOutgoingMessage<PotvrzeniZpravPozadavekTyp>
	{
		public potvrzeniZpravSoapRequest() : base("http://www.gem.com/b2b/wss/2/potvrzeniZprav/process", null) {}
		public potvrzeniZpravSoapRequest(string url, string[] messageIds)
			: base("http://www.gem.com/b2b/wss/2/potvrzeniZprav/process", url)
		{
			// The array reference is stored with no null or empty check.
			this.ParameterObject.idOdpovedi =  messageIds;
		}
		override public void WriteToStream(Stream stream) {this.WriteToStream(stream, false);}
	}
}
