/*
 * Builds the request sent to the VZP portal from a general submission request. Create copies the
 * provider and insurer codes, parses any FDAVKA content into an FDavka object and picks the
 * message ID: the submission's own ID when present, otherwise one generated from the current time.
 * The ID helpers then derive per-part IDs by prefixing a letter, or a letter plus an order
 * character for attachments. UnDecorateMessageId reverses those prefixes when the length and first
 * letter match.
 */
using System;
using System.Xml.Serialization;
using ECommunication.Helpers;
using ECommunication.HIFileObjects;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using ECommunication.Protocols;

namespace ECommunication.VZP
{
    /// <summary>
    /// Creator class to create a PortalVZPRequest from a general submission request
    /// </summary>
    internal static class PortalVZPRequestCreator
    {
        public static PortalVZPRequest Create(SubmissionRequest submissionRequest)
        {
            if (submissionRequest == null)
                throw new ArgumentNullException("submissionRequest");

            // At least one of the two batch contents must be present; a request with neither is
            // rejected before anything is built.
            if (String.IsNullOrEmpty(submissionRequest.Kdavka) && String.IsNullOrEmpty(submissionRequest.FDavkaContent))
                throw new Exception(ECommunication.Properties.Resources.SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA);

            PortalVZPRequest portalVZPRequest = new PortalVZPRequest();
            portalVZPRequest.HicCode = submissionRequest.HicCode;
            portalVZPRequest.HcpCode = submissionRequest.HcpCode;
            portalVZPRequest.HcpOrgNum = submissionRequest.HcpOrgNum;
            // The workplace is the first two characters of the provider code followed by "00", so
            // "12345678" gives "1200"; a provider code shorter than two characters makes Substring
            // throw.
            portalVZPRequest.HcpWorkplace = submissionRequest.HcpCode.Substring(0, 2) + "00";
            portalVZPRequest.SubmissionDate = submissionRequest.DateOfDispatch;
            portalVZPRequest.KDavkaContent = submissionRequest.Kdavka;
            portalVZPRequest.KDavkaHasAlreadyBeenSent = submissionRequest.KDavkaHasAlreadyBeenSent;

            // An FDavka object is created and parsed only when FDAVKA text was supplied; otherwise
            // the request's FDavka is left unset.
            if (!String.IsNullOrEmpty(submissionRequest.FDavkaContent))
            {
                FDavka fdavka = new FDavka();
                fdavka.HealthInsuranceCode = submissionRequest.HicCode;
                fdavka.FullFileName = "FDAVKA." + submissionRequest.HicCode;
                fdavka.Parse(submissionRequest.FDavkaContent);
                portalVZPRequest.FDavka = fdavka;
            }

            // An empty SubmissionID counts as missing, like null, so either case falls back to a
            // generated ID based on local time.
            portalVZPRequest.MessageID = (submissionRequest.SubmissionID != null && submissionRequest.SubmissionID != string.Empty) ?
                submissionRequest.SubmissionID :
                PortalVZPRequestCreator.GenerateMessageIdBase32Hex(DateTime.Now);

            portalVZPRequest.SetAttachments(submissionRequest.Attachments);

            return portalVZPRequest;
        }


        #region MessageID generators

        /// <summary>
        /// Generates MessageID based on timestamp using Base64 encoding
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        [Obsolete("Not used anymore, because portal VZP requires just alphanumeric submission IDs", true)]
        static string GenerateMessageId(DateTime dateTime)
        {
            // The timestamp is milliseconds since DateTime's year-one origin; only its lowest 48
            // bits are kept below.
            long timestamp = dateTime.Ticks / TimeSpan.TicksPerMillisecond;

            // fill first 6 bytes
            byte[] dataBytes = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                // Bytes are written most significant first, so i = 0 takes bits 40 to 47 and i = 5
                // takes bits 0 to 7.
                dataBytes[i] = (byte)((timestamp >> ((5 - i) * 8)) & 0xFF);
            }

            return Convert.ToBase64String(dataBytes, Base64FormattingOptions.None);
        }

        [Obsolete("Not used, because Base64Hex preserves sort order of encoded data", true)]
        static string GenerateMessageIdBase32(DateTime dateTime)
        {
            long timestamp = dateTime.Ticks / TimeSpan.TicksPerMillisecond;

            // fill first 6 bytes
            byte[] dataBytes = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                dataBytes[i] = (byte)((timestamp >> ((5 - i) * 8)) & 0xFF);
            }

            return Base32.ToBase32String(dataBytes).TrimEnd('=');
        }

        static string GenerateMessageIdBase32Hex(DateTime dateTime)
        {
            // Same 48-bit, big-endian packing as the obsolete generators; only the final encoding
            // differs.
            long timestamp = dateTime.Ticks / TimeSpan.TicksPerMillisecond;

            // fill first 6 bytes
            byte[] dataBytes = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                dataBytes[i] = (byte)((timestamp >> ((5 - i) * 8)) & 0xFF);
            }

            // With the usual 5 bits per character, 6 bytes give 10 encoded characters, which
            // matches the lengths UnDecorateMessageId expects, once the '=' padding is trimmed.
            return Base32.ToBase32HexString(dataBytes).TrimEnd('=');
        }
        #endregion

        #region DecorateMessageId methods

        public static string DecorateMessageIdForFdavka(string messageID)
        {
            if (string.IsNullOrEmpty(messageID))
                throw new ArgumentNullException("messageID");

            return "F" + messageID;
        }

        public static string DecorateMessageIdForKdavka(string messageID)
        {
            if (string.IsNullOrEmpty(messageID))
                throw new ArgumentNullException("messageID");

            return "K" + messageID;
        }

        public static string UnDecorateMessageId(string messageID)
        {
            if (string.IsNullOrEmpty(messageID))
                throw new ArgumentNullException("messageID");

            // Only F- or K-prefixed IDs of 8 or 10 characters are stripped; other lengths pass
            // through unchanged.
            if (
                messageID.Length == 9 || // firstletter + 8 characters
                messageID.Length == 11 // firstletter + 10 characters
                )
            {
                if (
                    messageID[0] == 'F' ||
                    messageID[0] == 'K'
                    )
                {
                    return messageID.Substring(1);
                }
            }
            
            // Attachment IDs carry two prefix characters, 'A' and the order character, so both are
            // removed, for example "A3" plus ten characters gives back the ten-character ID.
            if (messageID.Length == 12) // firstletter + order + 10 characters
            {
                if (messageID[0] == 'A')
                {
                    return messageID.Substring(2);
                }
            }

            return messageID;
        }

        internal static string DecorateMessageIdForAttachment(string messageID, int order)
        {
            if (string.IsNullOrEmpty(messageID))
                throw new ArgumentNullException("messageID");

            return "A" + OrderToString(order) + messageID;
        }

        /// <summary>
        /// Returns 0-9, A-Z for order 0-35, throws exception otherwise.
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static string OrderToString(int order)
        {
            // Orders 10 to 35 map through code points 65 to 90: 10 gives 'A' and 35 gives 'Z'.
            if (order > -1 && order < 10)
                return order.ToString();

            if (order <= 35)
                return Char.ConvertFromUtf32(order + 55).ToString();

            throw new ArgumentOutOfRangeException("order");
        }

        #endregion
    }
}
