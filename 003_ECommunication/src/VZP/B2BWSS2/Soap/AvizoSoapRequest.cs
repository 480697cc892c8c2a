/*
 * Outgoing SOAP request for the avizo operation that fixes its SOAP action string. The
 * parameterless constructor passes a null URL to the base.
 */
namespace ECommunication.VZP.B2BWSS2.Soap {
    using System.IO;
    using ECommunication.VZP.B2BWSS2.XSD;

    internal class avizoSoapRequest : SoapOutgoingMessage<AvizoPozadavekTyp> {
        public avizoSoapRequest()
            : base("http://www.gem.com/b2b/wss/2/avizo/process", null) {
        }

        public avizoSoapRequest(string url)
            : base("http://www.gem.com/b2b/wss/2/avizo/process", url) {
        }

        /// <summary>
        /// Passes false to the base two-argument overload, as all four request classes here do.
        /// </summary>
        override public void WriteToStream(Stream stream) {
            this.WriteToStream(stream, false);
        }
    }
}
