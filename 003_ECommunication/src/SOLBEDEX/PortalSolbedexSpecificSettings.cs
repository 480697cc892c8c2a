/*
 * Exposes one insurer's SOLBEDEX settings as a view over its XML node, so every setter writes
 * straight into the node held by PortalSolbedexSettings. Only Comment lives on the wrapper itself
 * and is lost with it.
 */
using System;

using ECommunication.SOLBEDEX.SettingsXML;

namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// Nastaveni portalu SOLBEDEX jedne pojistovny nad jejim uzlem XML v PortalSolbedexSettings.
    /// </summary>
    public class PortalSolbedexSpecificSettings
    {
        private readonly XmlPortalSolbedexSpecificSettings _xml;

        internal PortalSolbedexSpecificSettings(XmlPortalSolbedexSpecificSettings xml)
        {
            if (xml == null)
                throw new ArgumentNullException("xml");
            _xml = xml;
        }

        public string HicCode { get { return _xml.Code; } }

        public string PortalURL
        {
            get { return _xml.URL; }
            set { _xml.URL = value; }
        }

        public string TrustedHttpsCertificateDigest
        {
            get { return _xml.TrustedHttpsCertificate == null ? null : _xml.TrustedHttpsCertificate.Digest; }
            // A null or empty digest removes the TrustedHttpsCertificate element instead of
            // keeping an empty one.
            set { _xml.TrustedHttpsCertificate = string.IsNullOrEmpty(value) ? null : new XmlTrustedHttpsCertificate { Digest = value }; }
        }

        public string PIN { get { return _xml.PIN; } }

        public string PIN2 { get { return _xml.PIN2; } }

        public string Email
        {
            get { return _xml.Email; }
            set { _xml.Email = value; }
        }

        /// <summary>
        /// Poznamka k podani; v souboru nastaveni se neuklada.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Comes from the defaults for the insurer code and cannot be set here.
        /// </summary>
        public bool ResolveInvoiceConflictsAutomatically
        {
            get { return Defaults.GetResolveInvoiceConflictsAutomaticallyDefaultValue(HicCode); }
        }

        /// <summary>
        /// Leaves the stored password as it is; the three-argument overload replaces it too.
        /// </summary>
        public void SetCredentials(string pin, string pin2)
        {
            _xml.PIN = pin;
            _xml.PIN2 = pin2;
        }

        public void SetCredentials(string pin, string pin2, string password)
        {
            SetCredentials(pin, pin2);
            _xml.Password = password;
        }

        public void GetCredentials(out string pin, out string pin2, out string password, out bool useAlcatrazPassword)
        {
            pin = _xml.PIN;
            pin2 = _xml.PIN2;
            password = _xml.Password;
            // The password is whatever the XML holds, which is null once it has been moved to
            // Alcatraz, and this method always reports false for useAlcatrazPassword.
            useAlcatrazPassword = false;
        }
    }
}
