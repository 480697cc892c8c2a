/*
 * Builds the LdapLookup request for one directory object GUID and reads that user's GUID, names
 * and e-mail from the result.
 */
#region " Using "

using System;

#endregion

namespace raldezo.Messages
{
    /// <summary>
    ///     IAuth/LdapLookup: uzivatel adresare podle Guid
    /// </summary>
    public class LookupResponse : SoapResponse, ILookupResponse
    {
        public LookupResponse(string responseXml)
            : base(responseXml, "LdapLookup")
        {
        }

        public static string GenerateRequestString(Guid objectGuid)
        {
            // The Guid goes into the element as its text form; a missing or unparsable Guid in the
            // reply reads back as Guid.Empty.
            return Request("LdapLookup", "objectGuid", objectGuid);
        }

        public Guid Guid { get { return GuidValue(Result, "Guid"); } }

        public string FirstName { get { return Value("FirstName"); } }

        public string LastName { get { return Value("LastName"); } }

        public string FullName { get { return Value("FullName"); } }

        public string Email { get { return Value("Email"); } }
    }
}
