using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// Má všechny vstupenky pro autentizaci pomocí SMS.
    /// </summary>
    /// <remarks>
    /// POZOR: Není thread-safe.
    /// </remarks>
    [XmlRoot("SmsAuthenticationTickets", Namespace = "", IsNullable = false)]
    public class SmsAuthenticationTicketCollection :
        IXmlSerializable,
        ISmsAuthenticationTicketCollection,
        IEnumerable<SmsAuthenticationTicket>
    {
        private List<SmsAuthenticationTicket> _tickets = new List<SmsAuthenticationTicket>();

        #region Properties

        /// <summary>
        /// Získá počet vstupenek.
        /// </summary>
        public int Count
        {
            get { return _tickets.Count; }
        }

        /// <summary>
        /// Získá vstupenku dle jejího pořadí ve sbírce.
        /// </summary>
        /// <param name="index">Pořadí vstupenky ve sbírce.</param>
        /// <returns><see cref="SmsAuthenticationTicket"/>.</returns>
        public SmsAuthenticationTicket this[int index]
        {
            get { return _tickets[index]; }
        }

        ISmsAuthenticationTicket ISmsAuthenticationTicketCollection.this[int index]
        {
            get { return this[index]; }
        }

        #endregion

        #region Enumerable

        /// <summary>
        /// Vrátí enumerátor pro všechny vstupenky ve sbírce.
        /// </summary>
        /// <returns><see cref="SmsAuthenticationTicket"/>.</returns>
        public IEnumerator<SmsAuthenticationTicket> GetEnumerator()
        {
            return _tickets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _tickets.GetEnumerator();
        }

        #endregion

        #region Collection Methods

        #region Clear

        /// <summary>
        /// Odstraní všechny vstupenky ze sbírky.
        /// </summary>
        public void Clear()
        {
            _tickets.Clear();
        }

        #endregion

        #region AddOrReplace

        /// <summary>
        /// Přidá nebo nahradí vstupenku ve sbírce.
        /// </summary>
        /// <param name="item">Vstupenka.</param>
        public void AddOrReplace(SmsAuthenticationTicket item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Najdi vstupenky stejného zaměstnavatele se stejným kódem
            int idx = _tickets.FindIndex(delegate(SmsAuthenticationTicket C)
            {
                return C.Login == item.Login && C.SmsCode == item.SmsCode;
            });

            if (idx < 0) // Žádná obdobná vstupenka nebyla nalezena
            {
                // Zeptej se, zda-li je k danému zaměstnavateli vstupenka pro zadání kódu přiřazena
                idx = _tickets.FindIndex(delegate(SmsAuthenticationTicket C)
                {
                    return C.Login == item.Login;
                });

                if (idx < 0) // K danému zaměstnavateli není vstupenka pro zadání kódu přiřazena
                {
                    // Vlož novou vstupenku
                    _tickets.Add(item);
                }
                else // K danému zaměstnavateli je vstupenka pro zadání kódu přiřazena
                {
                    // Obnov vstupenku
                    _tickets[idx] = item;
                }
            }
            else // Byla nalezena obdobná vstupenka
            {
                // Pokud je vkládaná vstupenka vstupenkou pro zadání kódu, obnov aktuální
                if (item.RequestedTime != null && _tickets[idx].RequestedTime == null)
                {
                    _tickets[idx] = item;
                }
            }
        }

        /// <summary>
        /// Empty strings are rejected as well as null, both with ArgumentNullException.
        /// </summary>
        void ISmsAuthenticationTicketCollection.AddOrReplace(string login, string smsCode, DateTime requestedTime, DateTime createdTime)
        {
            if (string.IsNullOrEmpty(login))
            {
                throw new ArgumentNullException("login");
            }

            if (string.IsNullOrEmpty(smsCode))
            {
                throw new ArgumentNullException("smsCode");
            }

            DateTime? requested = null;
            // Both FromOADate(0), the value the ticket interface returns for a missing time, and
            // default(DateTime) mean "not set".
            if (requestedTime != DateTime.FromOADate(0d) && requestedTime != default(DateTime))
            {
                requested = requestedTime;
            }

            SmsAuthenticationTicket ticket;
            if (createdTime == DateTime.FromOADate(0d) || createdTime == default(DateTime))
            {
                // An unset creation time is replaced by the current time through the public
                // constructor.
                ticket = new SmsAuthenticationTicket(login, smsCode, requested);
            }
            else
            {
                ticket = new SmsAuthenticationTicket(login, smsCode, requested, createdTime);
            }

            this.AddOrReplace(ticket);
        }
        #endregion // Metoda AddOrReplace

        #region RemoveAllExpiredTickets

        /// <summary>
        /// Odstraní všechny vypršené vstupenky.
        /// </summary>
        public void RemoveAllExpiredTickets()
        {
            Debug.WriteLine("RemoveAllExpiredTickets.");
            // Unknown tickets survive until 30 minutes after their creation.
            _tickets.RemoveAll(delegate(SmsAuthenticationTicket C)
            {
                return C.State == SmsAuthenticationTicketState.Expired;
            });
        }

        #endregion

        #region FindLastForLogin

        /// <summary>
        /// Najde poslední platnou vstupenku pro <paramref name="login"/>.
        /// </summary>
        /// <param name="login">Přihlašovací jméno zaměstnavatele.</param>
        /// <returns><see cref="SmsAuthenticationTicket"/></returns>
        public SmsAuthenticationTicket FindLastForLogin(string login)
        {
            if (string.IsNullOrEmpty(login))
            {
                throw new ArgumentNullException("login");
            }

            // Returns null when nothing matches. Unknown tickets count as usable; only Expired
            // ones are excluded.
            return _tickets.FindLast(delegate(SmsAuthenticationTicket C)
            {
                return C.Login == login && C.State != SmsAuthenticationTicketState.Expired;
            });
        }
        #endregion // Metoda FindLastForLogin

        #endregion // Metody sbírky

        #region Implementace IXmlSeribalizable

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
            {
                throw new System.IO.InvalidDataException(string.Format(CultureInfo.InvariantCulture, "Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            }

            bool isEmptyElement = reader.IsEmptyElement;
            int startNodeDepth = reader.Depth;
            // Loading replaces the current contents. Duplicate logins in the file collapse through
            // AddOrReplace.
            _tickets.Clear();

            // For an empty root element this consumes the whole element, and no end element
            // follows.
            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // Now we are after a start element, so either at content or end element
                while (reader.Depth > startNodeDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Ticket")
                        {
                            this.AddOrReplace(SmsAuthenticationTicket.ReadXml(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                }

                // At the end element, read over it
                nodeType = reader.MoveToContent();
                if (nodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The serializer writes the root element, so only Ticket children are written here, in
        /// list order.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            foreach (SmsAuthenticationTicket ticket in this)
            {
                writer.WriteStartElement("Ticket");
                ticket.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion // Implementace IXmlSeribalizable
    }
}
