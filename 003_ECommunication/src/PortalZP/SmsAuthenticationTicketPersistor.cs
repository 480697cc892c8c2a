using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// Umožňuje serializovat a deserializovat vstupenky pro autentizaci pomocí SMS do-a-z XML.
    /// </summary>
    internal static class SmsAuthenticationTicketPersistor
    {
        #region Metody přidávající/mažící/načítájící vstupenky v/z isolovaného úložiště

        /// <summary>
        /// <para>Přidá odeslanou vstupenku do XML souboru vstupenek.</para>
        /// <para>
        /// Pokud je <paramref name="removeExpired"/> TRUE, 
        /// odstraní všechny vypršené vstupenky z XML souboru,
        /// které nebyli odstraněny dosud.
        /// </para>
        /// </summary>
        /// <param name="ticket">Vstupenka odeslaná v SMS.</param>
        /// <param name="removeExpired">Určuje, zda-li se mají odstraňovat vypršené vstupenky.</param>
        public static void SaveTicket(SmsAuthenticationTicket ticket, bool removeExpired)
        {
            if (ticket == null)
            {
                throw new ArgumentNullException("ticket");
            }

            SmsAuthenticationTicketCollection tickets;

            using (IsolatedStorageFile appDataStorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.Assembly | IsolatedStorageScope.User, null, null))
            {
                using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream(TICKETS_FILE_NAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, appDataStorage))
                using (StreamWrapper file = new StreamWrapper(fileStream))
                {
                    // OpenOrCreate yields an empty file on first use. Parsing it would fail, so an
                    // empty collection is used instead.
                    if (file.Length > 0)
                    {
                        // Načti stávající kolekci
                        using (XmlReader reader = XmlReader.Create(file))
                        {
                            tickets = DeserializeTickets(reader);
                        }
                    }
                    else
                    {
                        tickets = new SmsAuthenticationTicketCollection();
                    }

                    // Přidej odeslanou vstupenku
                    tickets.AddOrReplace(ticket);

                    // Without removal, expired tickets stay in the file. LoadTicket still skips
                    // them.
                    if (removeExpired)
                    {
                        // Odstraň vypršené vstupenky
                        tickets.RemoveAllExpiredTickets();
                    }

                    // Převeď do XML a ulož
                    file.Position = 0;

                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                    xmlWriterSettings.Indent = true;
                    xmlWriterSettings.OmitXmlDeclaration = false;
                    using (XmlWriter writer = XmlWriter.Create(file, xmlWriterSettings))
                    {
                        SerializeTickets(writer, tickets);
                    }

                    file.Flush();
                    // Cuts the file at what was just written. Otherwise a shorter document, e.g.
                    // after expired tickets were removed, would leave the tail of the old one and
                    // the file would no longer parse.
                    file.SetLength(file.Position);
                }
            }
        }

        /// <summary>
        /// Smaže celý XML soubor vstupenek.
        /// </summary>
        public static void DeleteAllTickets()
        {
            using (IsolatedStorageFile appDataStorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.Assembly | IsolatedStorageScope.User, null, null))
            {
                // The file is deleted only if it exists; when there is none, nothing is done.
                if (Array.Exists(appDataStorage.GetFileNames("*"), delegate(string N) { return N == TICKETS_FILE_NAME; }))
                {
                    appDataStorage.DeleteFile(TICKETS_FILE_NAME);
                }
            }
        }

        /// <summary>
        /// Načte poslední platnou vstupenku se specifikovaným přihlašovacím jménem.
        /// </summary>
        /// <param name="login">Přihlašovací jméno.</param>
        /// <returns><see cref="SmsAuthenticationTicket"/></returns>
        public static SmsAuthenticationTicket LoadTicket(string login)
        {
            // Returns null when there is no file or no non-expired ticket for the login. An empty
            // login throws ArgumentNullException.
            return LoadTicketsFromIsolatedStorage().FindLastForLogin(login);
        }

        #endregion

        #region Pomocné metody
        /// <summary>
        /// The one file name shared by saving, loading and deleting.
        /// </summary>
        private const string TICKETS_FILE_NAME = "SmsTickets.xml";

        /// <summary>
        /// Načte sbírku vstupenek z isolovaného úložiště.
        /// Pokud soubor nebyl nalezen, je vrácena instance prázdné sbírky.
        /// </summary>
        /// <returns>Sbírka <see cref="SmsAuthenticationTicketCollection"/>.</returns>
        private static SmsAuthenticationTicketCollection LoadTicketsFromIsolatedStorage()
        {
            SmsAuthenticationTicketCollection tickets = null;

            using (IsolatedStorageFile appDataStorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.Assembly | IsolatedStorageScope.User, null, null))
            {
                try
                {
                    // FileShare.Read means opening fails while SaveTicket holds the file.
                    using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream(TICKETS_FILE_NAME, FileMode.Open, FileAccess.Read, FileShare.Read, appDataStorage))
                    using (XmlReader reader = XmlReader.Create(fileStream))
                    {
                        tickets = DeserializeTickets(reader);
                    }
                }
                catch (FileNotFoundException)
                {
                }

                return tickets ?? new SmsAuthenticationTicketCollection();
            }
        }

        /// <summary>
        /// Serializuje sbírku vstupenek do XML.
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter"/>.</param>
        /// <param name="tickets">Sbírka <see cref="SmsAuthenticationTicketCollection"/>.</param>
        private static void SerializeTickets(XmlWriter writer, SmsAuthenticationTicketCollection tickets)
        {
            XmlPersistor<SmsAuthenticationTicketCollection> persistor = new XmlPersistor<SmsAuthenticationTicketCollection>(tickets);
            persistor.SaveToWriter(writer);
        }

        /// <summary>
        /// Deserializuje sbírku vstupenek z XML.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader"/>.</param>
        /// <returns>Sbírka <see cref="SmsAuthenticationTicketCollection"/>.</returns>
        private static SmsAuthenticationTicketCollection DeserializeTickets(XmlReader reader)
        {
            SmsAuthenticationTicketCollection tickets = new SmsAuthenticationTicketCollection();
            XmlPersistor<SmsAuthenticationTicketCollection> dataPersistor = new XmlPersistor<SmsAuthenticationTicketCollection>(tickets);
            dataPersistor.LoadFromReader(reader);
            return tickets;
        }

        #endregion
    }
}
