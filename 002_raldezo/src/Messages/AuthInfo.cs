/*
 * Wraps one Auth element taken from a list response and reads the user's GUID, names and e-mail
 * from its direct children on every access, with nothing cached.
 */
#region " Using "

using System;
using System.Xml;

#endregion

namespace raldezo.Messages
{
    /// <summary>
    ///     Uzivatel adresare z elementu odpovedi
    /// </summary>
    public class AuthInfo : IAuthInfo
    {
        /// <summary>
        /// May be null; then every string property returns null and Guid returns Guid.Empty.
        /// </summary>
        private readonly XmlElement element;

        public AuthInfo(XmlElement element)
        {
            this.element = element;
        }

        public Guid Guid { get { return SoapResponse.GuidValue(element, "Guid"); } }

        public string FirstName { get { return SoapResponse.Value(element, "FirstName"); } }

        public string LastName { get { return SoapResponse.Value(element, "LastName"); } }

        public string FullName { get { return SoapResponse.Value(element, "FullName"); } }

        public string Email { get { return SoapResponse.Value(element, "Email"); } }
    }
}
