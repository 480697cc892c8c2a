using System.Configuration;
using System.Xml.Serialization;
using System.Xml.Schema;
using VALVIVEX.Tools;
using VALVIVEX.Tools.XML;
using ECommunication.Mailboxes;
using ECommunication.BookOfSubmissions;
using ECommunication.Configuration;

namespace ECommunication.Configuration
{
    /// <summary>
    /// Defines required action when digital signature is embedded in incoming message.
    /// </summary>
    public enum ResponseSignatureVerificationType
    {
        /// <summary>
        /// Request signature verification and verification of ZP signing certificate trust path.
        /// </summary>
        SignatureAndCertificate,

        /// <summary>
        /// Request only the signature verification.
        /// </summary>
        SignatureOnly
    }
}
