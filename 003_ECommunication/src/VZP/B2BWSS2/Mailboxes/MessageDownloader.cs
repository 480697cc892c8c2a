/*
 * Downloads waiting messages from a SOAP mailbox service and stores them through the base
 * downloader's persistor. DownloadMessagesCore fetches a list of notices and fetches the listed
 * messages in batches of five. It saves each message, confirms the batch to the server, then saves
 * the records again with the new flag cleared. Every SOAP call goes through one chain: it turns
 * user exceptions into errors, lets the caller accept an untrusted HTTPS certificate and retry,
 * and runs each call on a sequencer chosen by request type. SaveMessage merges each message into
 * an existing or new record and reads typed payloads to fill the submission ID and the attachment
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using VALVIVEX.Tools.Exceptions;
using ECommunication.Mailboxes;
using Soap = ECommunication.VZP.B2BWSS2.Soap;
using XSD = ECommunication.VZP.B2BWSS2.XSD;
using System.Diagnostics;
using Arkus.Collections;
using ECommunication.Helpers;
using VALVIVEX.Tools.UI.Common;
using VALVIVEX.Tools.Helpers;

namespace ECommunication.VZP.B2BWSS2.Mailboxes
{
    internal class MessageDownloader : VZP.Mailboxes.MessageDownloader
    {
        /// <summary>
        /// Serves two limits: the most passes over the notice list, and the error count at which
        /// batch downloading stops.
        /// </summary>
        private const int STOP_AFTER_ERRORS = 10;

        /// <summary>
        /// Needs Persistor, AuthenticationCertificate, an http or https PortalURL and HicCode; each
        /// missing one throws before any state is reset or any request is sent.
        /// </summary>
        protected override void DownloadMessagesCore()
        {
            if (Persistor == null)
                throw new InvalidOperationException("Persistor was not specified");
            if (AuthenticationCertificate == null)
                throw new InvalidOperationException("AuthenticationCertificate was not specified");
            if (String.IsNullOrEmpty(PortalURL))
                throw new InvalidOperationException("PortalURL was not specified");
            if (String.IsNullOrEmpty(HicCode))
                throw new InvalidOperationException("HicCode was not specified");
            if (!this.PortalURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                && !this.PortalURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("PortalURL must start either with https:// or http://");

            // Clears the errors and the downloaded count so both describe only this run.
            _errorList.Clear();
            DownloadedMessagesCount = 0;

            bool repeat = true;
            int countOfErrors = 0;
            // Repeats the list download only while the server marks the last list as cut short
            // (repeat), with at most STOP_AFTER_ERRORS passes. countOfErrors is not reset between
            // passes.
            for (int i1 = 0; i1 < STOP_AFTER_ERRORS && repeat; i1++)
            {
                this.OnProgressMessage(new ProgressMessageEventArgs(ECommunication.Properties.Resources.DOWNLOADING_MESSAGE_LIST_, false));
                // Returns an empty array on any failure and then leaves repeat false, so a failed
                // list ends the outer loop after this pass.
                XSD.AvizoZpravaTyp[] avizaZprav = this.DownloadAvizo(out repeat);

                this.OnProgressMessage(new ProgressMessageEventArgs(ECommunication.Properties.Resources.DOWNLOADING_MESSAGES_, 0));
                const int BULK_SIZE = 5;
                for (int i = 0; i < avizaZprav.Length; i += BULK_SIZE)
                {
                    // This break leaves only the batch loop. If repeat is true, the outer loop may
                    // still fetch another list, where the next batch check stops again at once.
                    if (countOfErrors >= STOP_AFTER_ERRORS)
                    {
                        this.AddError(String.Format(ECommunication.Properties.Resources.DOWNLOAD_STOPPED_AFTER_0_ERRORS, countOfErrors));
                        break;
                    }
                    // The last batch takes whatever is left. For example, 12 notices give batches
                    // of 5, 5 and 2, the last sized Math.Min(5, 12 - 10) = 2.
                    string[] msgsIds = new string[Math.Min(BULK_SIZE, avizaZprav.Length - i)];
                    for (int j = 0; j < msgsIds.Length; j++)
                    {
                        // The response ID (idOdpovedi) is the key used for fetching, for
                        // confirming and as the stored MessageID.
                        msgsIds[j] = avizaZprav[i + j].idOdpovedi;
                    }
                    string progressMsg = String.Format(ECommunication.Properties.Resources.DOWNLOADING_MESSAGES_0_TO_1_OF_2_, i + 1, i + msgsIds.Length, avizaZprav.Length);
                    progressMsg += "\r\n" + String.Format(ECommunication.Properties.Resources.COUNT_OF_ERRORS_0, countOfErrors);
                    // The percentage counts messages before this batch. For 12 notices, the third
                    // batch (i = 10) reports 10 * 100 / 12 = 83.
                    this.OnProgressMessage(new ProgressMessageEventArgs(progressMsg, i * 100 / avizaZprav.Length));
                    // May return fewer messages than requested. Each rejected item adds one error,
                    // and a failed request adds one error and returns nothing.
                    XSD.ZpravaTyp[] zpravy = this.DownloadMessages(msgsIds, ref countOfErrors);
                    List<string> msgIds = new List<string>(zpravy.Length);
                    List<IMailboxMessageRecord> messages = new List<IMailboxMessageRecord>(zpravy.Length);
                    foreach (XSD.ZpravaTyp zprava in zpravy)
                    {
                        // SaveMessage already persists the record with IsNew set to true. If it
                        // throws (duplicate records or a different payload), the exception leaves
                        // this method and the batch is not confirmed.
                        IMailboxMessageRecord msg = this.SaveMessage(zprava);
                        msgIds.Add(zprava.idOdpovedi);
                        messages.Add(msg);
                        DownloadedMessagesCount++;
                    }
                    if (msgIds.Count > 0)
                    {
                        // Confirms only the messages that were saved. A failed confirmation adds
                        // one error but does not stop the records from being updated below.
                        bool success = this.ConfirmMessages(msgIds.ToArray());
                        if (!success)
                            countOfErrors++;
                    }
                    {   //It does not matter if it failed.
                        // This runs whether or not the confirmation succeeded. It saves the batch
                        // a second time with the flag cleared that SaveMessage had set.
                        foreach (IMailboxMessageRecord msg in messages)
                        {
                            msg.IsNew = false;  //So that message is not be confirmed again in case of crash.
                        }
                        this.Persistor.SaveMessages(messages.ToArray());
                    }
                }
            }
            // Records the download time if anything arrived or if no error occurred. An empty list
            // fetched without errors therefore still updates the time.
            if (DownloadedMessagesCount > 0 || countOfErrors == 0)
                this.Persistor.SaveLastMessagesDownloadTime(DateTime.Now);
            this.OnProgressMessage(new ProgressMessageEventArgs(100));
        }

        #region [  Download methods  ]

        /// <summary>
        /// Asks the WSSAvizo endpoint for the list of pending messages. On a transport error or an
        /// unsuccessful response it only adds an error and returns an empty array.
        /// </summary>
        private XSD.AvizoZpravaTyp[] DownloadAvizo(out bool repeat)
        {
            Soap.avizoSoapRequest request = new Soap.avizoSoapRequest(this.PortalURL + "WSSAvizo");
            UserException userError;
            XSD.AvizoZpravaTyp[] avizaZprav = null;
            repeat = false;
            Soap.avizoSoapResponse response = this.SendRequestAndGetResponseChecked<Soap.avizoSoapResponse>(request, out userError);
            if (userError != null)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_DOWNLOADING_MESSAGE_LIST_REQUEST, userError);
            }
            else if (!response.Success)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_PARSING_MESSAGE_LIST_RESPONSE, response.ErrorMessage);
            }
            else if (response.Result.avizoSeznamZprav != null)
            {
                // Both flags must be set for another pass. An unspecified zkraceno counts as not
                // cut short.
                repeat = response.Result.avizoSeznamZprav.zkracenoSpecified && response.Result.avizoSeznamZprav.zkraceno;
                avizaZprav = response.Result.avizoSeznamZprav.avizoZprava;
            }
            // Null means failure or no list, and callers always get an array.
            return avizaZprav ?? new XSD.AvizoZpravaTyp[0];
        }

        /// <summary>
        /// Single-message version of DownloadMessages. It reads only the first element of the
        /// response list and returns null on any failure.
        /// </summary>
        private XSD.ZpravaTyp DownloadMessage(string msgId)
        {
            Soap.prijemZpravSoapRequest prijemReq = new Soap.prijemZpravSoapRequest(this.PortalURL + "WSSPrijemZprav", new string[] { msgId });
            UserException userError;
            XSD.ZpravaTyp zprava = null;
            Soap.prijemZpravSoapResponse response = this.SendRequestAndGetResponseChecked<Soap.prijemZpravSoapResponse>(prijemReq, out userError);
            if (userError != null)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_DOWNLOADING_MESSAGES, userError);
            }
            else if (!response.Success)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_PARSING_MESSAGES, response.ErrorMessage);
            }
            else
            {
                XSD.ZpravaTyp item = response.Result.seznamZprav.zprava[0];
                // Only the state Item1 is accepted. Any other state is logged with the text from
                // SoapHelper2.GetErrorMessage, and null is returned.
                if (item.stavVyrizeniZpravy != XSD.StavVyrizeniPozadavkuTyp.Item1)
                {
                    this.AddError(String.Format(ECommunication.Properties.Resources.ERROR_DOWNLOADING_MESSAGE_0, item.idPozadavku), 
                        VZP.B2BWSS2.Soap.SoapHelper2.GetErrorMessage(item.stavVyrizeniZpravy));
                }
                else
                {
                    zprava = item;
                }
            }
            return zprava;
        }

        /// <summary>
        /// Fetches several messages in one WSSPrijemZprav request and adds to the caller's error
        /// counter: one for a failed request, plus one for each item whose state is not Item1.
        /// </summary>
        private XSD.ZpravaTyp[] DownloadMessages(string[] msgIds, ref int countOfErrors)
        {
            Soap.prijemZpravSoapRequest prijemReq = new Soap.prijemZpravSoapRequest(this.PortalURL + "WSSPrijemZprav", msgIds);
            UserException userError;
            List<XSD.ZpravaTyp> zpravy = new List<XSD.ZpravaTyp>(msgIds.Length);
            Soap.prijemZpravSoapResponse response = this.SendRequestAndGetResponseChecked<Soap.prijemZpravSoapResponse>(prijemReq, out userError);
            if (userError != null)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_DOWNLOADING_MESSAGES, userError);
                countOfErrors++;
            }
            else if (!response.Success)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_PARSING_MESSAGES, response.ErrorMessage);
                countOfErrors++;
            }
            else
            {
                // Items are checked one by one, so one rejected message does not discard the
                // others in the same response.
                foreach (XSD.ZpravaTyp item in response.Result.seznamZprav.zprava)
                {
                    if (item.stavVyrizeniZpravy != XSD.StavVyrizeniPozadavkuTyp.Item1)
                    {
                        this.AddError(String.Format(ECommunication.Properties.Resources.ERROR_DOWNLOADING_MESSAGE_0, item.idPozadavku),
                            VZP.B2BWSS2.Soap.SoapHelper2.GetErrorMessage(item.stavVyrizeniZpravy));
                        countOfErrors++;
                    }
                    else
                    {
                        zpravy.Add(item);
                    }
                }
            }
            return zpravy.ToArray();
        }

        /// <summary>
        /// Confirms one message at WSSPotvrzeniZprav. It returns true only when the call succeeds
        /// and the response reports success.
        /// </summary>
        private bool ConfirmMessage(string msgId)
        {
            Soap.potvrzeniZpravSoapRequest confirmReq = new Soap.potvrzeniZpravSoapRequest(this.PortalURL + "WSSPotvrzeniZprav", new string[] { msgId });
            UserException userError;
            bool res = false;
            Soap.potvrzeniZpravSoapResponse response = this.SendRequestAndGetResponseChecked<Soap.potvrzeniZpravSoapResponse>(confirmReq, out userError);
            if (userError != null)
            {
                this.AddError(String.Format(ECommunication.Properties.Resources.ERROR_CONFIRMING_MESSAGE_0, msgId), userError);
            }
            else if (!response.Success)
            {
                this.AddError(String.Format(ECommunication.Properties.Resources.ERROR_CONFIRMING_MESSAGE_0, msgId), response.ErrorMessage);
            }
            else
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Batch version of ConfirmMessage. Errors are logged without naming the IDs, and the
        /// result covers the whole batch.
        /// </summary>
        private bool ConfirmMessages(string[] msgIds)
        {
            Soap.potvrzeniZpravSoapRequest confirmReq = new Soap.potvrzeniZpravSoapRequest(this.PortalURL + "WSSPotvrzeniZprav", msgIds);
            UserException userError;
            bool res = false;
            Soap.potvrzeniZpravSoapResponse response = this.SendRequestAndGetResponseChecked<Soap.potvrzeniZpravSoapResponse>(confirmReq, out userError);
            if (userError != null)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_CONFIRMING_MESSAGES, userError);
            }
            else if (!response.Success)
            {
                this.AddError(ECommunication.Properties.Resources.ERROR_CONFIRMING_MESSAGES, response.ErrorMessage);
            }
            else
            {
                res = true;
            }
            return res;
        }

        #endregion
        #region [  SendRequestAndGetResponse  ]

        /// <summary>
        /// Turns a UserException into the out parameter and a null result, so callers must check
        /// userError before they read the response. Other exception types still propagate.
        /// </summary>
        private T SendRequestAndGetResponseChecked<T>(VZP.SoapOutgoingMessage request, out UserException userError) where T : VZP.SoapIncomingMessage, new()
        {
            userError = null;
            try
            {
                return this.SendRequestAndGetResponse<T>(request);
            }
            catch (UserException ex)
            {
                userError = ex;
            }
            return null;
        }

        /// <summary>
        /// Adds one chance to recover from an untrusted HTTPS server certificate. Other web errors
        /// are rethrown unchanged.
        /// </summary>
        private T SendRequestAndGetResponse<T>(VZP.SoapOutgoingMessage request) where T : VZP.SoapIncomingMessage, new()
        {
            try
            {
                return this.SendRequestAndGetResponseCore<T>(request);
            }
            catch (UserWebException uex)
            {
                if (uex.Status == WebExceptionStatus.TrustFailure)
                {
                    // The event args carry the exception, the certificate the session last saw and
                    // the request URL, so a handler can show them and decide.
                    HttpsCertificateTrustFailureEventArgs args = new HttpsCertificateTrustFailureEventArgs(uex,this._session.LastServerCertificate,request.Url);
                    OnHttpsCertificateTrustFailure(args);
                    if (args.IgnoreError)
                    {
                        // Stores the certificate's hash as the trusted digest on the session, then
                        // retries once through the core method. A second failure there is no
                        // longer caught here.
                        this._session.TrustedHttpsCertificateDigest = this._session.LastServerCertificate.GetCertHashString();
                        return SendRequestAndGetResponseCore<T>(request);
                    }
                    else
                    {
                        // A plain throw keeps the original stack trace.
                        throw;
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Picks the sequencer that matches the request type and runs the send inside it. Any other
        /// request type throws ArgumentException before anything is sent.
        /// </summary>
        private T SendRequestAndGetResponseCore<T>(VZP.SoapOutgoingMessage request) where T : VZP.SoapIncomingMessage, new()
        {
            if (request == null)
                throw new ArgumentNullException("request");

            ServiceSequencer sequencer;
            if ( request is Soap.avizoSoapRequest )
            {
                sequencer = Sequencers.Avizo;
            }
            else if(request is Soap.odeslaniZpravSoapRequest)
            {
                sequencer = Sequencers.OdeslaniZprav;
            }
            else if (request is Soap.potvrzeniZpravSoapRequest)
            {
                sequencer = Sequencers.PotvrzeniZprav;
            }
            else if (request is Soap.prijemZpravSoapRequest)
            {
                sequencer = Sequencers.PrijemZprav;
            }
            else
            {
                throw new ArgumentException($"Request is of unknown type '{request.GetType().FullName}'");
            }

            T response = null;

            // The closure writes into the local response, and the method returns whatever the
            // action assigned once sequencer.Process has finished.
            Action action = ()=>
            {
                response = _session.SendRequestAndGetResponse<T>(request, this.AuthenticationCertificate,this.SecurityProtocol);
            };

            sequencer.Process(action);

            return response;
        }

        #endregion
        #region [  Save  ]

        /// <summary>
        /// Looks up the message by HIC code, mailbox and message ID, deleted records included, then
        /// reuses the record or creates one. It fills the record from the downloaded message and
        /// saves it at once.
        /// </summary>
        private IMailboxMessageRecord SaveMessage(XSD.ZpravaTyp zprava)
        {
            IMailboxRecord mailbox = base.GetOrCreateMailbox();

            IMailboxMessageFilter filter = new MailboxMessageFilterObj() 
            {
                IncludeDeleted = true,
                MailboxFilters = new IMailboxFilter[] { new MailboxFilterObj() { HICCode = this.HicCode, MailboxID = mailbox.MailboxID } },
                MessageID = zprava.idOdpovedi,
            };
            IMailboxMessageRecord[] messages = this.Persistor.LoadMessages(filter);

            IMailboxMessageRecord message;
            // One match is reused and no match creates a new record. More than one throws, which
            // stops the whole download run.
            if (messages.Length == 1)
            {
                message = messages[0];
            }
            else if (messages.Length == 0)
            {
                message = this.Persistor.CreateMailboxMessageRecord();
            }
            else
            {
                throw new InvalidOperationException("There are multiple records with the same ID");
            }

            //If message exists, payload must be equal with the new one.
            if (message.RawBytes != null && message.RawBytes.Length > 0)
            {
                // A record already holding data must have the same payload bytes. A different
                // payload under the same ID throws instead of overwriting the stored message.
                IPortalVzpMessageSoapResponse msg2 = SerializationHelper.DeserializeMessageSoapResponse(message.RawBytes);
                if (!ArrayComparer.ByteArraysAreEqual(zprava.obsahZpravy, msg2.RawPayload))
                {
                    throw new InvalidOperationException($"There already exists a message with ID={zprava.idOdpovedi} and different payload!");
                }
            }

            message.Creator = this.UserCreator;
            if (zprava.casVytvoreniSpecified)
            {
                message.Delivered = zprava.casVytvoreni;
            }
            message.HICCode = this.HicCode;
            // These reset the state of a reused record, so a deleted message that is downloaded
            // again becomes visible, new and unread.
            message.IsDeleted = false;
            message.IsNew = true;
            message.IsRead = false;
            message.MailboxID = mailbox.MailboxID;
            message.MessageID = zprava.idOdpovedi;
            message.Notice = null;
            // Stores the whole serialized message, not just the payload. This is the form the
            // payload check above deserializes on the next download.
            message.RawBytes = Soap.ZpravaTypWrapper.SerializeMessage(zprava);
            message.Text = zprava.typZpravy;

            //Special handling for certain message types.
            object payloadObj = null;
            if(zprava.obsahZpravy != null && zprava.obsahZpravy.Length > 0)
            {
                try
                {
                    // The two exception types are swallowed and leave payloadObj null, so the
                    // typed blocks below do nothing and only the fallback submission ID applies.
                    payloadObj = VZP.XSD.XsdSerializationHelper.DeserializePayload(zprava.typZpravy, zprava.obsahZpravy);
                }
                catch (NotImplementedException){ /* expected */ }
                catch (InvalidOperationException) { /* expected */ }                
            }
            {
                //INPING:prevzetiSouboruDavekZdravPeceB2BOdpoved.korelaceZpravy
                VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved specific = payloadObj as VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved;
                // Each block casts on its own with as, and a non-matching type leaves the record
                // unchanged. Here the correlation ID, after UnDecorateMessageId, becomes the
                // submission ID, and a present document marks attachments.
                if (specific != null)
                {
                    if(!String.IsNullOrEmpty(specific.korelaceZpravy))
                        message.SubmissionID = VZP.PortalVZPRequestCreator.UnDecorateMessageId(specific.korelaceZpravy);
                    message.HasAttachments = specific.dokument != null;
                }
            }
            {
                //ODPZ:fakturaZaDavkyB2BOdpoved.korelaceZpravy
                VZP.XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BOdpovedTyp specific = payloadObj as VZP.XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BOdpovedTyp;
                // Same handling as the block above, for the invoice-for-batches response type.
                if (specific != null)
                {
                    if(!String.IsNullOrEmpty(specific.korelaceZpravy))
                        message.SubmissionID = VZP.PortalVZPRequestCreator.UnDecorateMessageId(specific.korelaceZpravy);
                    message.HasAttachments = specific.dokument != null;
                }
            }
            {
                //ODPZ:fakturaZaObdobiB2BOdpoved.korelaceZpravy
                VZP.XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BOdpovedTyp specific = payloadObj as VZP.XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BOdpovedTyp;
                // Same handling as the block above, for the invoice-for-period response type.
                if (specific != null)
                {
                    if(!String.IsNullOrEmpty(specific.korelaceZpravy))
                        message.SubmissionID = VZP.PortalVZPRequestCreator.UnDecorateMessageId(specific.korelaceZpravy);
                    message.HasAttachments = specific.dokument != null;
                }
            }
            {
                //OUTPP:predaniZpravyTlacB2BOdpoved.dokument
                VZP.XSD.PredaniZpravyTlacB2B.PredaniZpravyTlacB2BOdpoved specific = payloadObj as VZP.XSD.PredaniZpravyTlacB2B.PredaniZpravyTlacB2BOdpoved;
                // This type sets only the attachment flag and gives no submission ID.
                if (specific != null)
                {
                    message.HasAttachments = specific.dokument != null;
                }
            }
            {
                //OUTPP:predaniZpravyINFB2BOdpoved.dokument
                VZP.XSD.PredaniZpravyINFB2B.PredaniZpravyINFB2BOdpoved specific = payloadObj as VZP.XSD.PredaniZpravyINFB2B.PredaniZpravyINFB2BOdpoved;
                if (specific != null)
                {
                    message.HasAttachments = specific.dokument != null;
                }
            }
            {
                //VALZP:validacniProtokolDavekZdravPeceB2BOdpoved.zpracovaniSouboru.datovyObsahOdpoved != null
                VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.ValidacniProtokolDavekZdravPeceB2BOdpovedTyp specific = payloadObj as VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.ValidacniProtokolDavekZdravPeceB2BOdpovedTyp;
                // Attachments count only when both zpracovaniSouboru and its datovyObsahOdpoved
                // are present.
                if (specific != null)
                {
                    if(!String.IsNullOrEmpty(specific.korelaceZpravy))
                        message.SubmissionID = VZP.PortalVZPRequestCreator.UnDecorateMessageId(specific.korelaceZpravy);

                    message.HasAttachments = specific.zpracovaniSouboru != null 
                        && specific.zpracovaniSouboru.datovyObsahOdpoved != null;
                }
            }
            {
                //VALZP:protokolDavekUzaverekZdravPeceB2BOdpoved.zpracovaniSouboru
                VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B.ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp specific = payloadObj as VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B.ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp;
                // Here a present zpracovaniSouboru alone is enough to mark attachments.
                if (specific != null)
                {
                    if (!String.IsNullOrEmpty(specific.korelaceZpravy))
                        message.SubmissionID = VZP.PortalVZPRequestCreator.UnDecorateMessageId(specific.korelaceZpravy);
                    message.HasAttachments = specific.zpracovaniSouboru != null;
                }
            }
            {
                //OUTPP:predaniZpravyCSCB2B.ciselnikData
                VZP.XSD.PredaniZpravyCSCB2B.PredaniZpravyCSCB2B specific = payloadObj as VZP.XSD.PredaniZpravyCSCB2B.PredaniZpravyCSCB2B;
                if (specific != null)
                {
                    // Needs a non-empty ciselnik array whose first element is not null; an empty
                    // array gives false.
                    message.HasAttachments = specific.ciselnik != null && specific.ciselnik.Length > 0 && specific.ciselnik[0] != null;
                }
            }
            // The request ID is used only when the submission ID is blank. A reused record keeps
            // an older stored value unless a payload block above replaced it.
            if (String.IsNullOrWhiteSpace(message.SubmissionID))
            {
                string requestId = zprava.idPozadavku;
                message.SubmissionID = requestId;
            }

            this.Persistor.SaveMessages(new IMailboxMessageRecord[] { message });
            return message;
        }
        #endregion
        /// <summary>
        /// Deserializes the payload without throwing on bad data. Any exception becomes
        /// errorMessage with a null result, and rawText is filled in either case.
        /// </summary>
        internal static object DeserializePayloadChecked(XSD.ZpravaTyp zprava, out string errorMessage, out string rawText)
        {
            if (zprava == null)
                throw new ArgumentNullException("zprava");
            object payload = null;
            try
            {
                payload = VZP.XSD.XsdSerializationHelper.DeserializePayload(zprava.typZpravy, zprava.obsahZpravy);
                errorMessage = null;
            }
            catch (Exception ex)
            {
                errorMessage = String.Format(Properties.Resources.EXCEPTION_PARSING_PAYLOAD_0, TextHelper.FormatExceptionMessage(ex));
            }
            byte[] payloadBytes;
            // Uses the payload bytes when present, otherwise the whole serialized message, so
            // rawText is never built from an empty payload.
            if (zprava.obsahZpravy != null && zprava.obsahZpravy.Length > 0)
                payloadBytes = zprava.obsahZpravy;
            else
                payloadBytes = Soap.ZpravaTypWrapper.SerializeMessage(zprava);
            // Falls back to UTF-8 when TextHelper finds no encoding in the bytes.
            Encoding encoding = TextHelper.DetectEncoding(payloadBytes) ?? Encoding.UTF8;
            rawText = encoding.GetString(payloadBytes);
            return payload;
        }

        #region [  VZP.Mailboxes.MessageDownloader required implementation  ]

        /// <summary>
        /// The true flag makes any use of this member through this type a compile error. The new
        /// modifier hides the base property, which stays reachable through a base-type reference.
        /// </summary>
        [Obsolete("This property is not used.", true)]
        new public System.Security.Cryptography.X509Certificates.X509Certificate2 SigningCertificate
        {
            get { return base.SigningCertificate; }
            set { base.SigningCertificate = value; }
        }

        /// <summary>
        /// Hidden and marked obsolete as an error in the same way as SigningCertificate, while
        /// still forwarding to the base property.
        /// </summary>
        [Obsolete("This property is not used.", true)]
        new public string UserID
        {
            get { return base.UserID; }
            set { base.UserID = value; }
        }

        // Summary:
        //     Event occurs when message in downloader must be signed by electronic signature of user.
        [Obsolete("This event is never fired from this class.", true)]
        new public event VZP.Mailboxes.SigningRequestEventHandler SigningRequest
        {
            // The accessors still forward to the base event, so handlers added through a base-type
            // reference are stored there.
            add { base.SigningRequest += value; }
            remove { base.SigningRequest -= value; }
        }

        #endregion
    }
}
