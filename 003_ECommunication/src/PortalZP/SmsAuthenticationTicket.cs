/*
 * Holds one SMS authentication ticket: a login, the code, an optional server request time and a
 * creation time. Its state is derived from these times and a 30-minute window. The ticket reads
 * and writes itself as attributes of one XML element, which the collection wraps in Ticket
 * elements. Two constructors exist: one stamps the current time for a new ticket, the other
 * restores a stored creation time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// Reprezentuje vstupenku pro autentizaci pomocí SMS.
    /// </summary>
    /// <remarks>
    /// POZOR: Není thread-safe.
    /// </remarks>
    public class SmsAuthenticationTicket : ISmsAuthenticationTicket
    {
        /// <summary>
        /// The validity window is measured from RequestedTime, or from CreatedTime when there is no
        /// request time.
        /// </summary>
        private static readonly TimeSpan EXPIRATION_TIME = new TimeSpan(0, 30, 0);

        /// <summary>
        /// Vytvoří novou instanci.
        /// </summary>
        /// <param name="login">Přihlašovací jméno zaměstnavatele.</param>
        /// <param name="smsCode">Kód zaslaný v SMS.</param>
        /// <param name="requestedTime">Serverový čas vyžádání, který bude použit pro ověření platnosti vstupenky.</param>
        public SmsAuthenticationTicket(string login, string smsCode, DateTime? requestedTime)
        {
            this.Login = login;
            this.SmsCode = smsCode;
            this.RequestedTime = requestedTime;
            // A new ticket takes the local clock as its creation time, whereas the internal
            // constructor restores the value read from XML.
            this.CreatedTime = DateTime.Now;
        }

        /// <summary>
        /// Inicializuje instanci při načítání z XML.
        /// </summary>
        /// <param name="login">Přihlašovací jméno zaměstnavatele.</param>
        /// <param name="smsCode">Kód zaslaný v SMS.</param>
        /// <param name="requestedTime">Serverový čas vyžádání, který bude použit pro ověření platnosti vstupenky.</param>
        /// <param name="createdTime">Serverový čas vytvoření vstupenky.</param>
        internal SmsAuthenticationTicket(string login, string smsCode, DateTime? requestedTime, DateTime createdTime)
        {
            this.Login = login;
            this.SmsCode = smsCode;
            this.RequestedTime = requestedTime;
            this.CreatedTime = createdTime;
        }

        /// <summary>
        /// Získá přihlašovací jméno zaměstnavatele.
        /// </summary>
        public string Login
        {
            get;
            private set;
        }

        /// <summary>
        /// Získá kód zaslaný v SMS.
        /// </summary>
        public string SmsCode
        {
            get;
            private set;
        }

        /// <summary>
        /// Získá serverový čas vyžádání, který bude použit pro ověření platnosti vstupenky.
        /// </summary>
        public DateTime? RequestedTime
        {
            get;
            private set;
        }

        DateTime ISmsAuthenticationTicket.RequestedTime
        {
            // The interface property cannot be null, so a missing request time is reported as
            // DateTime.FromOADate(0). The collection's interface AddOrReplace treats that value,
            // like default(DateTime), as no request time, so the mapping round-trips.
            get { return this.RequestedTime ?? DateTime.FromOADate(0d); }
        }

        /// <summary>
        /// Získá serverový čas vytvoření vstupenky.
        /// </summary>
        public DateTime CreatedTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Získá stav vstupenky.
        /// </summary>
        public SmsAuthenticationTicketState State
        {
            get
            {
                Debug.Assert(EXPIRATION_TIME.Ticks > 0);

                // With a request time, the state is Valid until 30 minutes after that time and
                // Expired afterwards. For example, a ticket requested at 10:00 is Valid at 10:29
                // and Expired at 10:31; at exactly 10:30 it is still Valid because the comparison
                // is strict.
                if (this.RequestedTime != null)
                {
                    if ((DateTime)this.RequestedTime + EXPIRATION_TIME < DateTime.Now)
                    {
                        return SmsAuthenticationTicketState.Expired;
                    }

                    return SmsAuthenticationTicketState.Valid;
                }

                // Without a request time, the ticket can only become Expired, 30 minutes after its
                // creation. Before that its state is Unknown and never Valid.
                if (this.CreatedTime + EXPIRATION_TIME < DateTime.Now)
                {
                    return SmsAuthenticationTicketState.Expired;
                }

                return SmsAuthenticationTicketState.Unknown;
            }
        }

        internal static SmsAuthenticationTicket ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // MoveToContent skips whitespace and declarations; the reader must then be on an
            // element, or the method throws.
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
            {
                throw new System.IO.InvalidDataException(string.Format(CultureInfo.InvariantCulture, "Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            }

            int startNodeDepth = reader.Depth;
            string login = null;
            string smsCode = null;
            DateTime? requestedTime = null;
            DateTime? createdTime = null;
            // Attributes are visited by index, and unknown names are ignored. The dates are parsed
            // in local mode, matching how WriteXml wrote them.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);

                switch (reader.LocalName)
                {
                    case "Login":
                        login = reader.Value;
                        break;
                    case "SmsCode":
                        smsCode = reader.Value;
                        break;
                    case "RequestedTime":
                        requestedTime = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.Local);
                        break;
                    case "CreatedTime":
                        createdTime = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.Local);
                        break;
                }
            }

            // Login, SmsCode and CreatedTime are required; RequestedTime may be absent and stays
            // null.
            if (string.IsNullOrEmpty(login))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Required attribute '{0}' is not present", "Login"));
            }

            if (string.IsNullOrEmpty(smsCode))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Required attribute '{0}' is not present", "SmsCode"));
            }

            if (createdTime == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Required attribute '{0}' is not present", "CreatedTime"));
            }

            // MoveToElement leaves the attribute nodes, and Skip then passes the whole element
            // including any children. This leaves the reader on the next node, where the
            // collection's read loop continues.
            reader.MoveToElement();
            reader.Skip();

            return new SmsAuthenticationTicket(login, smsCode, requestedTime, (DateTime)createdTime);
        }

        /// <summary>
        /// Only attributes are written. The caller must already have opened the element, as the
        /// collection does with Ticket.
        /// </summary>
        internal void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteAttributeString("Login", this.Login);
            writer.WriteAttributeString("SmsCode", this.SmsCode);

            if (this.RequestedTime != null)
            {
                // RequestedTime is omitted when null, which ReadXml accepts because that attribute
                // is optional.
                writer.WriteAttributeString("RequestedTime", XmlConvert.ToString((DateTime)this.RequestedTime, XmlDateTimeSerializationMode.Local));
            }

            writer.WriteAttributeString("CreatedTime", XmlConvert.ToString(this.CreatedTime, XmlDateTimeSerializationMode.Local));
        }
    }
}
