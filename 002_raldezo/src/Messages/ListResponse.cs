/*
 * Builds the LdapList request from a filter, count and maximum document age, and turns each Auth
 * element of the result into an AuthInfo.
 */
#region " Using "

using System.Linq;
using System.Xml;

#endregion

namespace raldezo.Messages
{
    /// <summary>
    ///     IAuth/LdapList: uzivatele adresare podle filtru
    /// </summary>
    public class ListResponse : SoapResponse, IListResponse
    {
        public ListResponse(string responseXml)
            : base(responseXml, "LdapList")
        {
        }

        public static string GenerateRequestString(string filter, int count, int maxDocumentAge)
        {
            return Request("LdapList", "filter", filter, "count", count, "maxDocumentAge", maxDocumentAge);
        }

        public IAuthInfo[] Auths
        {
            get
            {
                // Null when no result element was found, as after a fault or unparsable XML;
                // GetElementsByTagName matches Auth at any depth, and each read builds fresh
                // wrappers.
                return Result == null
                           ? null
                           : Result.GetElementsByTagName("Auth", NS).Cast<XmlElement>().Select(e => (IAuthInfo)new AuthInfo(e)).ToArray();
            }
        }
    }
}
