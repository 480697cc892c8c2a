/*
 * Builds the parameterless GetCert request and reads the server's certificate and port as raw
 * element text, each null when the result or element is missing.
 */
namespace raldezo.Messages
{
    /// <summary>
    ///     IAuth/GetCert: sifrovaci certifikat serveru a jeho port
    /// </summary>
    public class GetCertResponse : SoapResponse, IGetCertResponse
    {
        public GetCertResponse(string responseXml)
            : base(responseXml, "GetCert")
        {
        }

        public static string GenerateRequestString()
        {
            return Request("GetCert");
        }

        public string Certificate { get { return Value("Certificate"); } }

        public string ServerPort { get { return Value("ServerPort"); } }
    }
}
