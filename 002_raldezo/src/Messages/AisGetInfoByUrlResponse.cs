/*
 * Builds the AisGetInfoByUrl request from an AIS type and URL and reads its response through the
 * shared SOAP parsing of the base class.
 */
#region " Using "

using System;

#endregion

namespace raldezo.Messages
{
    /// <summary>
    ///     IAuth/AisGetInfoByUrl: databaze AIS podle typu a URL a server, ktery ji obsluhuje
    /// </summary>
    public class AisGetInfoByUrlResponse : SoapResponse, IAisGetInfoByUrlResponse
    {
        public AisGetInfoByUrlResponse(string responseXml)
            : base(responseXml, "AisGetInfoByUrl")
        {
        }

        public static string GenerateRequestString(string aisType, string aisUrl)
        {
            return Request("AisGetInfoByUrl", "aisType", aisType, "aisUrl", aisUrl);
        }

        /// <summary>
        /// Guid.Empty when the element is missing or unparsable; the two string properties return
        /// null when absent.
        /// </summary>
        public Guid AisDbId { get { return GuidValue(Result, "AisDbId"); } }

        public string ServerName { get { return Value("ServerName"); } }

        public string ServerPort { get { return Value("ServerPort"); } }
    }
}
