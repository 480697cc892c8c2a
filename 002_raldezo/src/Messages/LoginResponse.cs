/*
 * Builds the LdapLogin request from a user name and an already encrypted password and reads the
 * verdict, session and user fields from the result.
 */
#region " Using "

using System;

#endregion

namespace raldezo.Messages
{
    /// <summary>
    ///     IAuth/LdapLogin: overeni uzivatele, heslo je zasifrovane certifikatem serveru (CMS EnvelopedData, base64)
    /// </summary>
    public class LoginResponse : SoapResponse, ILoginResponse
    {
        public LoginResponse(string responseXml)
            : base(responseXml, "LdapLogin")
        {
        }

        public static string GenerateRequestStream(string userName, string encPassword)
        {
            // The password is written as given, so encryption with the server certificate must
            // happen before this call.
            return Request("LdapLogin", "userName", userName, "password", encPassword);
        }

        /// <summary>
        /// Only the exact text "true" counts; "True", "1" or a missing element all give false.
        /// </summary>
        public bool IsValid { get { return Value("IsValid") == "true"; } }

        public string SessionId { get { return Value("SessionId"); } }

        public Guid Guid { get { return GuidValue(Result, "Guid"); } }

        public string FirstName { get { return Value("FirstName"); } }

        public string LastName { get { return Value("LastName"); } }

        public string FullName { get { return Value("FullName"); } }

        public string Email { get { return Value("Email"); } }
    }
}
