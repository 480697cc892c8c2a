/*
 * Runs the submission flow. It checks the request, shows a modal crossroads dialog and turns the
 * user's choice into a PortalResult. Only on OK does it pass the request to PortalWizzard for
 * sending. An optional protocol gets a record for each step: saved to disk, delayed, started,
 * suppressed, finished or cancelled. The same Settings object goes to both the dialog and the
 * wizard, and header changes raised by the wizard are passed on through this object's own
 * SubmissionRequestHeaderChanged event.
 */
using System;

using VALVIVEX.Tools.Exceptions;
using ECommunication.BookOfSubmissions;
using ECommunication.Properties;
using ECommunication.Protocol;
using ECommunication.UI;

namespace ECommunication
{
    /// <summary>
    /// Class to access functionality of Crossroads of this assembly.
    /// </summary>
    internal class Crossroad : ICrossroad
    {
        /// <summary>
        /// Starts as a new PortalSettings, so Settings is never null; the setter keeps that rule by
        /// rejecting null.
        /// </summary>
        private PortalSettings _settings=new PortalSettings();

        public PortalSettings Settings
        {
            get{
                return _settings;
            }

            set{
                if(value==null)
                    throw new ArgumentNullException("value");
                _settings=value;
            }
        }

        /// <summary>
        /// Sends a submission.
        /// </summary>
        public PortalResult SendSubmission(SubmissionRequest request, SubmissionProtocol protocol, IntPtr dlgOwnerHandle)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            // HicCode is checked here, before any UI is shown, because it is later passed to
            // portalWizzard.SupportsHic; whitespace alone still passes this check.
            if (string.IsNullOrEmpty(request.HicCode))
                throw new ArgumentException("HicCode is required property", "request");

            UIHelper.ApplyVisualSettings();
            // The handle becomes the owner window of the modal dialog, while the raw handle is
            // passed on unchanged to the wizard.
            System.Windows.Forms.IWin32Window owner=UIHelper.WindowFromHandle(dlgOwnerHandle);
            
            // The wizard is created before the dialog, but it is used only when the user chooses
            // OK.
            PortalWizzard portalWizzard = new PortalWizzard();
            portalWizzard.Settings = Settings;

            //show modal dialog for the user - the crossroads dialog
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
            // Read inside the using block, because the flag lives on the form, which is disposed
            // when the block ends.
            bool wasSavedToDisk = false;
            using (CrossroadsFrm frm = new CrossroadsFrm()) {
                frm.SubmissionRequest = request;
                frm.Settings = Settings;
                result = frm.ShowDialog(owner);
                wasSavedToDisk = frm.SubmissionWasSavedToDisk;
            }

            //process the user result
            switch (result) {
                // Cancel has two outcomes. If the user saved the submission to disk, the protocol
                // records SavedToDisk and that is the result. Otherwise nothing is recorded and
                // the result is CrossroadCancelledByUser.
                case System.Windows.Forms.DialogResult.Cancel:
                    if (wasSavedToDisk)
                    {
						if (protocol != null)
							protocol.AddRecord(SubmissionAction.SavedToDisk, SubmissionStateEnum.SavedToDisk, Resources.SAVED_TO_DISK_STATE_INFO);

						return new PortalResult(null, PortalResultEnum.SavedToDisk);
                    }
                    else
                    {
                        return new PortalResult(null, PortalResultEnum.CrossroadCancelledByUser);
                    }
                // Retry means sending was postponed; the record leaves the state at ReadyToSend.
                case System.Windows.Forms.DialogResult.Retry:
                    if (protocol != null)
                        protocol.AddRecord(SubmissionAction.SendingDelayed, SubmissionStateEnum.ReadyToSend, Resources.SUBMISSION_WAS_DELAYED_BY_USER);

                    return new PortalResult(null, PortalResultEnum.Delayed);
                case System.Windows.Forms.DialogResult.OK:
                    break;
                // Any other dialog result, such as None or Abort, throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }

            //user has chosen to send, let's go to portal wizzard
            if (!portalWizzard.SupportsHic(request.HicCode))
                throw new UserException(string.Format(Resources.E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET,
                    request.HicCode));

            // Written only after the HIC support check passes, so an unsupported HIC leaves no
            // start record.
            if (protocol != null)
                protocol.AddRecord(SubmissionAction.SendingStarted, SubmissionStateEnum.ReadyToSend, Resources.SUBMISSION_SENDING_STARTED);

			// Attached before SendSubmission, so header changes raised while sending reach
			// listeners of this object's event.
			portalWizzard.SubmissionRequestHeaderChanged += delegate (object sender, SubmissionRequestHeaderChangedEventArgs e) {
					OnSubmissionRequestHeaderChanged(e); };
			IServerResponse response = portalWizzard.SendSubmission(request, dlgOwnerHandle);

            //update protocol
            if (protocol != null)
            {
                // A null response is recorded as cancelled by the user, with the state kept at
                // ReadyToSend.
                if (response != null)
                {
                    // The two suppression flags are recorded on their own, before the final
                    // result, so one response can add up to three records.
                    if (request.KDavkaSendingSuppressedByUser)
                        protocol.AddRecord(SubmissionAction.SendingCancelledByUser, SubmissionStateEnum.CancelledByUser, Resources.KDAVKA_SENDING_CANCELLED_BY_USER);

                    if (request.FDavkaSendingSuppressedByUser)
                        protocol.AddRecord(SubmissionAction.SendingCancelledByUser, SubmissionStateEnum.CancelledByUser, Resources.FDAVKA_SENDING_CANCELLED_BY_USER);

                    // Success maps to SentOK and PartialSuccess to PartiallySentOK; any other
                    // SentResult is logged as ServerReturnedError with the response's ErrorCode in
                    // the text.
                    if (response.SentResult == SentResultEnum.Success)
                        protocol.AddRecord(SubmissionAction.SendingFinished, SubmissionStateEnum.SentOK, Resources.SUBMISSION_WAS_SENT_SUCCESSFULY);

                    else if (response.SentResult == SentResultEnum.PartialSuccess)
                        protocol.AddRecord(SubmissionAction.SendingFinished, SubmissionStateEnum.PartiallySentOK, Resources.SUBMISSION_WAS_SENT_PARTIALLY_SUCCESSFULY);

                    else
                        protocol.AddRecord(SubmissionAction.SendingFinished, SubmissionStateEnum.ServerReturnedError,
                            string.Format(Resources.SUBMISSION_REFUSED_WITH_ERROR_0, response.ErrorCode));
                }
                else
                {
                    protocol.AddRecord(SubmissionAction.SendingCancelledByUser, SubmissionStateEnum.ReadyToSend, Resources.SUBMISSION_SENDING_CANCELLED_BY_USER);
                }
            }

            // The single-argument constructor derives Result from the response: for example, null
            // gives WizardCancelledByUser and PartialSuccess gives PartiallySuccessfulySent.
            return new PortalResult(response);
        }

        public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;
        /// <summary>
        /// Raises the event with this object as the sender in place of the wizard; does nothing
        /// when no handler is attached.
        /// </summary>
        protected virtual void OnSubmissionRequestHeaderChanged(SubmissionRequestHeaderChangedEventArgs e) {
            if (SubmissionRequestHeaderChanged != null)
                SubmissionRequestHeaderChanged(this, e);
        }
    }
}
