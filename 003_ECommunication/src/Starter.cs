/*
 * Exposes submission sending, submission records and configuration dialogs to a COM host through
 * IStarter, whose explicit implementations clear the last error, trace entry and exit when the
 * switch is on, turn Int32 window handles into IntPtr and call the matching public method. The
 * public methods either open modal WinForms dialogs owned by the host window, or load and save
 * book-of-submissions records through the persistor held by the ApplicationSettings singleton. The
 * Settings object is shared state handed to every dialog and wizard. SendSubmission creates a
 * ReadyToSend record, runs the Crossroad wizard, maps its result to a state, saves the record and
 * supersedes older ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Protocol;
using ECommunication.UI;
using ECommunication.UI.BookOfSubmissions;
using ECommunication.UI.NoPortal;
using ECommunication.UI.PortalZP;
using ECommunication.UI.PVZP;
using ECommunication.UI.Settings;
using ECommunication.UI.VZP;
using ECommunication.UI.SOLBEDEX;
using ECommunication.Properties;

namespace ECommunication
{
    #region Starter

    /// <summary>
    /// Exposed to COM with a fixed class id and no generated class interface, so COM clients reach
    /// it through IStarter; its events are offered to COM sinks through IPortalWizzardEvents.
    /// </summary>
    [ComVisible(true)]
    [Guid("1B08FDBB-1DCD-4023-B793-3A3D3B27C4EB"),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces(typeof(IPortalWizzardEvents))]
    public class Starter : IStarter
    {
        /// <summary>
        /// Exception recorded by ProcessException when an IStarter member fails. Every IStarter
        /// member except GetLastError sets it to null first, so after a successful call it reads
        /// null, and after a failing call it holds that exception until the next call.
        /// </summary>
        [ThreadStatic]
        private Exception _lastException;

        /// <summary>
        /// Occurs when controls on the header form (AISSubmissionRequestHeader) are changed (for example props are set programmatically).
        /// </summary>
        public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;

        /// <summary>
        /// Raises SubmissionRequestHeaderChanged with this Starter as sender. The dialogs and the
        /// Crossroad wizard are not wired to host handlers directly; lambdas subscribed to their
        /// events forward the event arguments here.
        /// </summary>
        protected virtual void OnSubmissionRequestHeaderChanged(
            SubmissionRequestHeaderChangedEventArgs e
        )
        {
            // With no subscribers the event field is null and the arguments are dropped.
            if (SubmissionRequestHeaderChanged != null)
                SubmissionRequestHeaderChanged(this, e);
        }

        /// <summary>
        /// Access to some app setting from application.
        /// </summary>
        public IApplicationSettings ApplicationSettings
        {
            // Returns the shared singleton instance, so every Starter sees the same application
            // settings, including the persistors that the dialog and record methods check.
            get { return ECommunication.ApplicationSettings.Instance; }
        }

        /// <summary>
        /// Starts as a fresh PortalSettings, and the setter rejects null, so dialogs and wizards
        /// that read Settings are never handed null.
        /// </summary>
        private PortalSettings _settings = new PortalSettings();

        public PortalSettings Settings
        {
            set
            {
                // Null is refused. This also covers the COM setter, whose cast of a null
                // IPortalSettings yields null and ends here.
                if(value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _settings = value;
            }
            get { return _settings; }
        }

        /// <summary>
        /// Returns a new, unfilled request on each call; the host fills it and passes it back to
        /// SendSubmission.
        /// </summary>
        public SubmissionRequest CreateEmptySubmissionRequest()
        {
            return new SubmissionRequest();
        }

        /// <summary>
        /// This method shows dialog with the list of sent submissions and allows to view details of sent submissions, including state / server messages for submissions.
        /// </summary>
        public void ShowBookOfSubmissions(IntPtr dlgOwnerHandle, string initUniqueID)
        {
            // Visual settings are applied before any form is created, and the owner handle is
            // wrapped so the modal dialog is parented to the host window.
            UIHelper.ApplyVisualSettings();
            var dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);

            // The book dialog reads records through this persistor, so a host that has not
            // configured one gets InvalidOperationException before any window opens.
            if(ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor == null)
            {
                throw new InvalidOperationException("No Persistor specified.");
            }

            // Disposed as soon as the modal dialog closes, so the event subscription below lives
            // only as long as the dialog.
            using(var dlg = new BookOfSubmissionsFrm())
            {
                // The id is passed as is; selecting that record is left to the dialog.
                dlg.InitUniqueID = initUniqueID;
                dlg.Settings = Settings;
                // Header changes made in the dialog are re-raised to the host with this Starter,
                // not the dialog, as sender.
                dlg.SubmissionRequestHeaderChanged +=
                    (sender, e) => OnSubmissionRequestHeaderChanged(e);
                dlg.ShowDialog(dlgOwner);
            }
        }

        /// <summary>
        /// This method shows main application dialog with two tabs: Book of Submission form and list of messages for selected submission.
        /// </summary>
        public void ShowMainForm(IntPtr dlgOwnerHandle, InitTabEnum initTab, string initUniqueID)
        {
            // Tracing here runs unconditionally, unlike the switch-controlled tracing of the
            // IStarter wrappers; initTab is traced as its number, so an undefined value is visible
            // before it is replaced.
            Trace.WriteLine(
                $"Input: ShowMainForm(IntPtr {dlgOwnerHandle}, InitTabEnum {(int)initTab}, string {initUniqueID})"
            );

            Trace.WriteLine("Before: ApplicationSettings.ApplyVisualSettings()");
            UIHelper.ApplyVisualSettings();

            // An out-of-range value from the host, such as (InitTabEnum)99, falls back to the
            // book-of-submissions tab instead of failing.
            if(!Enum.IsDefined(typeof(InitTabEnum), initTab))
            {
                initTab = InitTabEnum.BookOfSubmissionTab;
            }
            var dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);

            Trace.WriteLine("Before: Get Persistor settings");

            // Unlike ShowBookOfSubmissions, this checks the mailbox-message persistor; the book
            // persistor is not checked here.
            if(ECommunication.ApplicationSettings.Instance.MailboxMessagePersistor == null)
            {
                throw new InvalidOperationException("No Persistor specified.");
            }

            Trace.WriteLine("Before: Show main frm");
            // Any failure inside the dialog is traced with message, source, stack trace and target
            // site and then rethrown unchanged, so callers and the IStarter wrapper still see the
            // original exception and stack.
            try
            {
                using(var dlg = new MainFrm())
                {
                    Trace.WriteLine("Before: Init tab main frm");
                    dlg.InitTab = initTab;

                    Trace.WriteLine("Before: Initialization of desired record");
                    // The id goes only to the property of the chosen tab; the other tab gets no
                    // initial record.
                    switch(initTab)
                    {
                        case InitTabEnum.BookOfSubmissionTab:
                            dlg.InitBookOfSubmissionUniqueID = initUniqueID;
                            break;
                        case InitTabEnum.MailboxMessagesTab:
                            dlg.InitMailboxMessagesUniqueID = initUniqueID;
                            break;
                        // Reached only for a defined InitTabEnum value that is neither of the two
                        // tabs, because undefined values were replaced above; it throws inside the
                        // try, so it is traced before being rethrown.
                        default:
                            Trace.WriteLine("default: Initialization of desired record");
                            throw new NotImplementedException($"initTab={initTab.ToString()}");
                    }

                    Trace.WriteLine("Before: Get main frm settings");
                    dlg.Settings = Settings;

                    Trace.WriteLine("Before: ShowDialog Main Frm");
                    dlg.ShowDialog(dlgOwner);
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(
                    $"Exception: message:{ex.Message}\r\n source:{ex.Source}\r\n stack trace: {ex.StackTrace}\r\n target site: {ex.TargetSite}\r\n"
                );
                throw;
            }

            // Reached only when the dialog closes without an exception; here initTab is printed by
            // name and reflects any fallback made above.
            Trace.WriteLine(
                $"Out: ShowMainForm(IntPtr {dlgOwnerHandle}, InitTabEnum {initTab}, string {initUniqueID})"
            );
        }


        /// <summary>
        /// Allows to view, edit and save configuration for the selected HIC's portal and ZP edit config dialog.
        /// </summary>
        public DialogResult ShowConfiguration(PortalType unused, string hicCode, IntPtr dlgOwnerHandle)
        {
            // The code is trimmed in place, so null, empty and whitespace-only codes all throw;
            // for example "  " becomes "" and throws, while " X1 " continues as "X1".
            if(hicCode == null || string.IsNullOrEmpty((hicCode = hicCode.Trim())))
            {
                throw new ArgumentNullException("hicCode");
            }

            // A wizard is built to check support and show the dialog; it gets the current
            // Settings, so the configuration it edits is the one this Starter holds. The
            // PortalType argument is not read here.
            PortalWizzard w = new PortalWizzard {Settings = Settings};
            // A HIC code the wizard does not support raises a UserException with a localized
            // message containing the trimmed code, before any dialog is opened.
            if(!w.SupportsHic(hicCode))
            {
                throw new VALVIVEX.Tools.Exceptions.UserException(
                    string.Format(
                        Resources.E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET,
                        hicCode
                    )
                );
            }

            // The dialog result is returned unchanged; the wizard receives the raw handle, not a
            // wrapped window.
            return w.ShowConfiguration(hicCode, dlgOwnerHandle);
        }

        /// <summary>
        /// Allows to view, edit and save application settings shared by portal and ZP (database connection, page size, order of fields on header) and list of HICs.
        /// </summary>
        public DialogResult ShowAllConfiguration(
            IntPtr dlgOwnerHandle, string initHicCode
        )
        {
            // Unlike ShowConfiguration, initHicCode is not validated here; it is handed to
            // SettingsFrm together with the shared Settings, and the dialog result is returned.
            UIHelper.ApplyVisualSettings();
            return SettingsFrm.ShowDialog(
                UIHelper.WindowFromHandle(dlgOwnerHandle),
                Settings, initHicCode
            );
        }

        /// <summary>
        /// Loads the book of submission record including all indices and IBookOfSubmissionAttachment interfaces and their indices if specified.
        /// </summary>
        public IBookOfSubmissionsRecord LoadBookOfSubmissionRecord(
            string uniqueID, object dbTransactionContext
        )
        {
            // Only null is rejected; an empty id is passed on to the persistor.
            if(uniqueID == null)
            {
                throw new ArgumentNullException("uniqueID");
            }

            // The persistor is read on every call, so one set on the singleton after this Starter
            // was created is still used.
            IBookOfSubmissionsPersistor persistor =
                ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor;
            if(persistor == null)
            {
                throw new InvalidOperationException("No Persistor specified.");
            }

            // May return null for an unknown id; this method passes that null on, and
            // SetStateToDeleted checks for it.
            return persistor.Load(uniqueID, dbTransactionContext);
        }

        /// <summary>
        /// Sets the state of the record to deleted and writes the deletion into its protocol.
        /// </summary>
        public void SetStateToDeleted(string recordUniqueID, object dbTransactionContext)
        {
            if(recordUniqueID == null)
            {
                throw new ArgumentNullException("recordUniqueID");
            }

            // Loading through LoadBookOfSubmissionRecord also performs the persistor null check,
            // so the Save call below reaches the persistor only after that check passed.
            IBookOfSubmissionsRecord record =
                LoadBookOfSubmissionRecord(recordUniqueID, dbTransactionContext);
            // A missing record is reported as ArgumentException naming the id rather than ignored.
            if(record == null)
            {
                throw new ArgumentException(
                    $"Records with uniqueID='{recordUniqueID}' don't exists"
                );
            }

            // State is set before the protocol entry is written, so the entry records Deleted as
            // the state.
            record.State = SubmissionStateEnum.Deleted;

            // The stored protocol XML is parsed into a new protocol object, the deletion entry is
            // appended and the result is serialized back onto the record; without this round trip
            // the saved protocol would not contain the deletion.
            SubmissionProtocol protocol = new SubmissionProtocol();
            protocol.FromXml(record.Protocol);
            protocol.AddRecord(
                SubmissionAction.DeletedByAis,
                record.State, Resources.RECORD_DELETED_BY_AIS
            );
            record.Protocol = protocol.ToXml();


            // The same transaction context used for the load is passed to Save.
            ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor.Save(
                record, dbTransactionContext
            );
        }

        /// <summary>
        /// Loads the settings from the file; if loading fails, the error is shown and the user is asked whether to continue.
        /// </summary>
        public bool LoadSettingsFromFileChecked(string filePath, IntPtr dlgOwnerHandle)
        {
            // Settings are read into a fresh object and assigned only after LoadFromFile succeeds,
            // so a failing file leaves the current Settings untouched.
            try
            {
                PortalSettings settings = new PortalSettings();
                settings.LoadFromFile(filePath);
                Settings = settings;

                return true;
            }
            catch(Exception ex)
            {
                // On any failure the error is shown, then a Yes/No warning asks whether to
                // continue with No as default; the result is true only if the user picks Yes, so
                // true does not always mean the file was loaded.
                UIHelper.ApplyVisualSettings();
                IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);

                BaseFormTemplate<ECommunicationGuiParams>.ShowError(dlgOwner, ex);
                return MessageBox.Show(
                                  dlgOwner,
                                  Resources.ERROR_LOADING_SETTINGS_WANT_CONTINUE_QUESTION,
                                  Resources.WARNING,
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                  MessageBoxDefaultButton.Button2
                              ) == DialogResult.Yes;
            }
        }
        /// <summary>
        /// Shows a form for editing batch (CSV with hi objects, see documentation for more) with a sepcified content. Optional parameter filename allows to show dialog title from the real file name.
        /// </summary>
        public void ShowBatchEditor(
            string hicCode, string fileName,
            string content, IntPtr dlgOwnerHandle
        )
        {
            // Same trimming rule as ShowConfiguration: null, empty or whitespace-only codes throw
            // ArgumentNullException before any window is shown.
            if(hicCode == null || string.IsNullOrEmpty((hicCode = hicCode.Trim())))
            {
                throw new ArgumentNullException("hicCode");
            }

            UIHelper.ApplyVisualSettings();
            IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);


            using(var dlg = new DavkaEditorFrm())
            {
                // fileName and content are handed to the editor unchanged; no parsing happens
                // here, unlike ShowBatchViewer.
                dlg.SetDavka(hicCode, fileName, content);
                dlg.ShowDialog(dlgOwner);
            }
        }

        /// <summary>
        /// Allows to view the content of the batch composed of Hl-Records. Especially the KDAVKA_TYPE_1 with detailed view of each Hl-Record is supported.
        /// </summary>
        public void ShowBatchViewer(
            string content, IntPtr
                dlgOwnerHandle, int codePage = 852
        )
        {
            UIHelper.ApplyVisualSettings();
            IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);

            // The content is parsed before any viewer is created, so a malformed batch never opens
            // the viewer.
            KDavka davka = new KDavka();
            try
            {
                davka.Parse(content);
            }
            catch(KDavkaParseException ex)
            {
                // Only KDavkaParseException is shown as a parse error and ends the method without
                // a result; other exceptions from Parse reach the caller.
                MessageBox.Show(
                    dlgOwner, ex.Message,
                    Resources.PARSE_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error
                );
                return;
            }

            using(var dlg = new KDavkaViewerFrm())
            {
                // codePage, 852 unless the caller passes another, is handed to the viewer with the
                // parsed batch; the method does not use it itself.
                dlg.SetDavka(davka, codePage);
                dlg.ShowDialog(dlgOwner);
            }
        }

        /// <summary>
        /// This method sends submission. If the settings does not exist then settings wizzard is shown and user can enter and save the settings. Portal type is mandatory becasue the configuration wizard for ZP without portal has to be opened differently than for ZP sending through all common portals. The dialog owner is the parant dialog for this method.
        /// </summary>
        public IBookOfSubmissionsRecord SendSubmission(
            PortalType unused,
            SubmissionRequest request,
            string[] idsOfPreviousSubmissions,
            IntPtr dlgOwnerHandle
        )
        {
            // The whole send runs inside one try whose catch traces message, stack trace, source
            // and inner exception and rethrows, so failures in building, in the wizard or in
            // saving all reach the caller unchanged.
            try
            {
                // Checked inside the try, so even this argument error is traced before it is
                // rethrown.
                if(request == null)
                {
                    throw new ArgumentNullException("request");
                }

                UIHelper.ApplyVisualSettings();
                IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);


                // The record is created in ReadyToSend state before the wizard runs. The FDavka
                // content is built only when the request reports a defined FDavka type, and a null
                // from CreateFDavkaInternal also leaves it null; PeriodFrom and PeriodTo are read
                // through the ISubmissionRequest interface.
                IBookOfSubmissionsRecord record =
                    CreateBookOfSubmissionsRecordReadyToSend(
                        request.InvoiceNumber,
                        request.HcpCode,
                        request.HicCode,
                        request.SubmissionType,
                        request.HcpPersonName,
                        request.Kdavka,
                        request.GetFDavkaType() != FDavkaType.Undefined
                            ? request.CreateFDavkaInternal()?.ToString()
                            : null,
                        ((ISubmissionRequest) request).PeriodFrom,
                        ((ISubmissionRequest) request).PeriodTo,
                        request.TotalSum,
                        ApplicationSettings.UserName,
                        request.UserDescription
                    );


                // Attachments are added to the record in request order; their HasAlreadyBeenSent
                // flags are copied back after the wizard, below.
                for(int i = 0; i < request.Attachments.Count; i++)
                {
                    IBookOfSubmissionAttachment currentAttachment = request.Attachments[i];
                    record.Attachments.AddAttachment(currentAttachment);
                }


                // The protocol starts with a Created entry carrying the record's ReadyToSend
                // state; the same object is handed to the wizard and later serialized onto the
                // record.
                SubmissionProtocol protocol = new SubmissionProtocol();

                protocol.AddRecord(
                    SubmissionAction.Created, record.State, Resources.SUBMISSION_CREATED
                );

                // A new Crossroad wizard gets the current Settings; its header-change events are
                // re-raised to the host.
                Crossroad wizard = new Crossroad {Settings = Settings};

                wizard.SubmissionRequestHeaderChanged +=
                    (sender, e) =>
                    {
                        // The record is attached to the event arguments before forwarding, so host
                        // handlers can tell which record the change belongs to.
                        e.BookOfSubmissionRecord = record;
                        OnSubmissionRequestHeaderChanged(e);
                    };


                // Returns when the user finishes or cancels the wizard; its result decides the
                // record state below.
                PortalResult wizardResult =
                    wizard.SendSubmission(request, protocol, dlgOwnerHandle);


                // The request is serialized after the wizard returns, so the stored XML holds the
                // request as it is at that point.
                record.Request = request.GetPersistor()
                                        .ToXml();

                // Attachments are matched by Order, not by index: for each request attachment the
                // first record attachment with the same Order takes its HasAlreadyBeenSent flag,
                // and one with no match is skipped. For example, request orders 1 and 2 with flags
                // true and false set record attachments 1 and 2 to true and false.
                for(int i = 0; i < request.Attachments.Count; i++)
                {
                    IBookOfSubmissionAttachment requestedAttachment =
                        request.Attachments[i];

                    for(int j = 0; j < record.Attachments.Count; j++)
                    {
                        IBookOfSubmissionAttachment recordAttachment =
                            record.Attachments[j];
                        if(recordAttachment.Order == requestedAttachment.Order)
                        {
                            recordAttachment.HasAlreadyBeenSent =
                                requestedAttachment.HasAlreadyBeenSent;
                            break;
                        }
                    }
                }

                // Wizard outcomes map to stored states: a cancelled crossroad becomes
                // CancelledByUser, a cancelled wizard and a delayed send both stay ReadyToSend,
                // the rest map one to one, and an unknown result throws
                // InvalidEnumArgumentException before anything is saved.
                SubmissionStateEnum submissionState;
                switch(wizardResult.Result)
                {
                    case PortalResultEnum.CrossroadCancelledByUser:
                        submissionState = SubmissionStateEnum.CancelledByUser;
                        break;

                    case PortalResultEnum.WizardCancelledByUser:
                        submissionState = SubmissionStateEnum.ReadyToSend;
                        break;

                    case PortalResultEnum.SavedToDisk:
                        submissionState = SubmissionStateEnum.SavedToDisk;
                        break;

                    case PortalResultEnum.Delayed:
                        submissionState = SubmissionStateEnum.ReadyToSend;
                        break;

                    case PortalResultEnum.SuccessfulySent:
                        submissionState = SubmissionStateEnum.SentOK;
                        break;

                    case PortalResultEnum.PartiallySuccessfulySent:
                        submissionState = SubmissionStateEnum.PartiallySentOK;
                        break;

                    case PortalResultEnum.ServerReturnedError:
                        submissionState = SubmissionStateEnum.ServerReturnedError;
                        break;

                    default:
                        throw new InvalidEnumArgumentException(
                            $"Unknown result value returned by wizard: '{wizardResult.Result}'"
                        );
                }

                // With a server response, SetServerResponse stores the current time, the server's
                // submission id and raw data together with the state; without one, only the state
                // is set.
                if(wizardResult.ServerResponse != null)
                {
                    record.SetServerResponse(
                        DateTime.Now,
                        wizardResult.ServerResponse.SubmissionId,
                        wizardResult.ServerResponse.RawData, submissionState
                    );
                }
                else
                {
                    record.State = submissionState;
                }

                // A CancelledByUser record is not saved and the method returns null; every other
                // outcome saves the record, protocol included, with a null transaction context.
                if(record.State != SubmissionStateEnum.CancelledByUser)
                {
                    record.Protocol = protocol.ToXml();

                    ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor.Save(
                        record, null
                    );

                    // Superseding older submissions runs only after the new record has been saved.
                    if(idsOfPreviousSubmissions != null)
                    {
                        foreach(string id in idsOfPreviousSubmissions)
                        {
                            // Ids that load as null are skipped silently; each found record is
                            // marked Deleted and gets a superseded entry citing the new record's
                            // Created value.
                            IBookOfSubmissionsRecord previousRecord =
                                ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor.Load(
                                    id, null
                                );
                            if(previousRecord != null)
                            {
                                previousRecord.State = SubmissionStateEnum.Deleted;
                                // The protocol object is reused here; the new record's protocol
                                // XML was already assigned and saved above, so parsing an older
                                // record's protocol into this object does not change what was
                                // stored for the new record.
                                protocol.FromXml(previousRecord.Protocol);
                                protocol.AddRecord(
                                    SubmissionAction
                                        .SupersededByNextSubmission, previousRecord.State,
                                    string.Format(
                                        Resources
                                            .SUBMISSION_WAS_SUPERSEDED_BY_NEW_SUBMISSION_FROM_0,
                                        record
                                            .Created
                                    )
                                );
                                previousRecord.Protocol = protocol.ToXml();

                                ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor
                                                   .Save(previousRecord, null);
                            }
                        }
                    }

                    // Older records are saved one by one, so a failure partway through leaves
                    // those before it already superseded while the new record is saved.
                    return record;
                }

                return null;
            }
            catch(Exception ex)
            {
                Trace.WriteLine(
                    $"{ex.Message}\n{ex.StackTrace}\n{ex.Source}\n{ex.InnerException}"
                );
                throw;
            }
        }

        /// <summary>
        /// Ids arrive as one '|'-separated string and empty pieces are dropped, so "A||B|" yields A
        /// and B before MessageIDLoader builds the XML.
        /// </summary>
        public string GetMessagesForSubmissionAsXml(string submissionIDs)
        {
            return MessageIDLoader.LoadAsXml(
                submissionIDs
                    .Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries)
            );
        }

        /// <summary>
        /// Builds an unsaved record through the persistor's factory and fills it from the request
        /// fields; saving is left to SendSubmission.
        /// </summary>
        private IBookOfSubmissionsRecord CreateBookOfSubmissionsRecordReadyToSend(
            string invoiceNumber,
            string hcpCode,
            string hicCode,
            SubmissionTypeEnum requestType,
            string hcpPersonName,
            string kdavkaContent,
            string fdavkaContent,
            DateTime periodFrom,
            DateTime periodTo,
            decimal? totalSum,
            string userName,
            string userDescription
        )
        {
            IBookOfSubmissionsPersistor persistor =
                ECommunication.ApplicationSettings.Instance.BookOfSubmissionsPersistor;

            // SendSubmission calls this before the wizard, so a missing persistor stops a send
            // with InvalidOperationException before any window appears.
            if(persistor == null)
            {
                throw new InvalidOperationException("No Persistor specified.");
            }

            IBookOfSubmissionsRecord bookOfSubmissionRecord =
                persistor.CreateBookOfSubmissionsRecord();
            bookOfSubmissionRecord.RequestType = requestType;
            bookOfSubmissionRecord.HCPCode = hcpCode;
            bookOfSubmissionRecord.HICCode = hicCode;
            bookOfSubmissionRecord.InvoiceNumber = invoiceNumber;
            bookOfSubmissionRecord.HCPPersonName = hcpPersonName;
            bookOfSubmissionRecord.KDavkaContent = kdavkaContent;
            bookOfSubmissionRecord.FDavkaContent = fdavkaContent;
            // Every new record starts as ReadyToSend; SendSubmission overwrites the state after
            // the wizard.
            bookOfSubmissionRecord.State = SubmissionStateEnum.ReadyToSend;
            bookOfSubmissionRecord.PeriodFrom = periodFrom;
            bookOfSubmissionRecord.PeriodTo = periodTo;
            // A missing total is stored as -1: a TotalSum of null yields -1, while 1200.50 stays
            // 1200.50.
            bookOfSubmissionRecord.TotalSum = totalSum ?? -1;
            bookOfSubmissionRecord.Creator = userName;
            bookOfSubmissionRecord.UserDescription = userDescription;

            return bookOfSubmissionRecord;
        }

        #region Helper methods

        /// <summary>
        /// Host-facing variant: rejects a null exception before any UI work, applies visual
        /// settings, wraps the handle and delegates to the static overload.
        /// </summary>
        internal void ShowError(Exception exception, IntPtr dlgOwnerHandle)
        {
            if(exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            UIHelper.ApplyVisualSettings();
            ShowError(UIHelper.WindowFromHandle(dlgOwnerHandle), exception);
        }

        /// <summary>
        /// Static, so it needs no Starter instance; the error is displayed through the shared form
        /// template.
        /// </summary>
        public static void ShowError(IWin32Window dlgOwner, Exception exception)
        {
            if(exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            BaseFormTemplate<ECommunicationGuiParams>.ShowError(dlgOwner, exception);
        }

        /// <summary>
        /// Wraps the host handle and uses this Starter's Settings; the static overload does the
        /// portal dispatch.
        /// </summary>
        public DialogResult ShowZPConfiguration(
            string hicCode, IntPtr dlgOwnerHandle
        )
        {
            UIHelper.ApplyVisualSettings();
            IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle);

            return ShowZPConfiguration(Settings, hicCode, dlgOwner);
        }

        /// <summary>
        /// Chooses the dialog from the HIC's default portal type: with no default portal the
        /// no-portal form opens, the four handled portal types open their own forms, and any other
        /// value throws NotImplementedException. returnValue starts as None, but every branch
        /// assigns it or throws.
        /// </summary>
        internal static DialogResult ShowZPConfiguration(
            PortalSettings portalSettings, string hicCode, IWin32Window owner
        )
        {
            DialogResult returnValue = DialogResult.None;

            PortalType? portalType = ECommunication.ApplicationSettings.GetDefaultPortalTypeForHic(hicCode);
            if(portalType != null)
            {
                switch(portalType)
                {
                    case PortalType.PortalZP:
                    {
                        returnValue =
                            ShowZPConfigurationForZPOnPortalZP(owner, hicCode, portalSettings);
                        break;
                    }

                    case PortalType.SOLBEDEX:
                    {
                        returnValue =
                            ShowZPConfigurationForZPOnPortalSOLBEDEX(owner, hicCode, portalSettings);
                        break;
                    }

                    case PortalType.VZP:
                    {
                        returnValue =
                            ShowZPConfigurationForZPOnPortalVZP(owner, hicCode, portalSettings);
                        break;
                    }

                    case PortalType.PVZP:
                    {
                        returnValue =
                            ShowZPConfigurationForZPOnPortalPVZP(owner, hicCode, portalSettings);
                        break;
                    }

                    default:
                    {
                        throw new NotImplementedException(
                            $"portalType='{portalType.Value}'"
                        );
                    }
                }
            }
            else
            {
                returnValue =
                    ShowZPConfigurationForZPWithoutPortal(owner, hicCode, portalSettings);
            }

            return returnValue;
        }

        /// <summary>
        /// Each of these helpers gives its form the HIC code, the shared CommonSettings and, for
        /// portal forms, the matching portal-specific part of the settings, shows it in the taskbar
        /// and disposes it after returning the dialog result.
        /// </summary>
        private static DialogResult ShowZPConfigurationForZPWithoutPortal(
            IWin32Window owner, string hicCode, PortalSettings portalSettings
        )
        {
            using(ZPConfigurationForNoPortalFrm frm = new ZPConfigurationForNoPortalFrm())
            {
                frm.HicCode = hicCode;
                frm.CommonSettings = portalSettings.CommonSettings;
                frm.ShowInTaskbar = true;

                return frm.ShowDialog(owner);
            }
        }

        private static DialogResult ShowZPConfigurationForZPOnPortalSOLBEDEX(
            IWin32Window owner, string hicCode, PortalSettings portalSettings
        )
        {
            using(ZPConfigurationForPortalSOLBEDEXFrm frm = new ZPConfigurationForPortalSOLBEDEXFrm())
            {
                frm.HicCode = hicCode;
                frm.PortalSOLBEDEXSettings = portalSettings.PortalSolbedexSettings;
                frm.CommonSettings = portalSettings.CommonSettings;
                frm.ShowInTaskbar = true;

                return frm.ShowDialog(owner);
            }
        }

        private static DialogResult ShowZPConfigurationForZPOnPortalZP(
            IWin32Window owner, string hicCode, PortalSettings portalSettings
        )
        {
            using(ZPConfigurationForPortalZPFrm frm = new ZPConfigurationForPortalZPFrm())
            {
                frm.HicCode = hicCode;
                frm.PortalZPSettings = portalSettings.PortalZpSettings;
                frm.CommonSettings = portalSettings.CommonSettings;
                frm.ShowInTaskbar = true;

                return frm.ShowDialog(owner);
            }
        }

        private static DialogResult ShowZPConfigurationForZPOnPortalVZP(
            IWin32Window owner, string hicCode, PortalSettings portalSettings
        )
        {
            using(ZPConfigurationForPortalVZPFrm frm = new ZPConfigurationForPortalVZPFrm())
            {
                frm.HicCode = hicCode;
                frm.PortalVZPSettings = portalSettings.PortalVzpSettings;
                frm.CommonSettings = portalSettings.CommonSettings;
                frm.ShowInTaskbar = true;

                return frm.ShowDialog(owner);
            }
        }

        private static DialogResult ShowZPConfigurationForZPOnPortalPVZP(
            IWin32Window owner, string hicCode, PortalSettings portalSettings
        )
        {
            using(ZPConfigurationForPortalPVZPFrm frm = new ZPConfigurationForPortalPVZPFrm())
            {
                frm.HicCode = hicCode;
                frm.PortalPVZPSettings = portalSettings.PortalPvzpSettings;
                frm.CommonSettings = portalSettings.CommonSettings;
                frm.ShowInTaskbar = true;

                return frm.ShowDialog(owner);
            }
        }

        #endregion

        #region IStarter

        /// <summary>
        /// Records the exception for GetLastError and traces it in full; every caller rethrows
        /// afterwards, so a COM host gets both the failure and an exception it can fetch later.
        /// </summary>
        private void ProcessException(System.Exception ex)
        {
            SetLastError(ex);
            Trace.WriteLine(ex);
        }

        private void SetLastError(Exception ex)
        {
            _lastException = ex;
        }

        /// <summary>
        /// Every IStarter member follows this pattern: clear the last error, trace a '+' entry line
        /// with a round-trip timestamp when the switch is on, call the public member, trace a '-'
        /// exit line with the result, and on failure record the exception and rethrow.
        /// </summary>
        IApplicationSettings IStarter.ApplicationSettings
        {
            get
            {
                SetLastError(null);
                try
                {
                    Trace.WriteLineIf(
                        ssIntf.Enabled, String.Format(
                            "[{0}]|{1:o}|+get_ApplicationSettings",
                            ssIntf.DisplayName, System.DateTime.Now
                        )
                    );
                    var result = ApplicationSettings;
                    Trace.WriteLineIf(
                        ssIntf.Enabled, String.Format(
                            "[{0}]|{1:o}|-get_ApplicationSettings|{2}",
                            ssIntf.DisplayName, System.DateTime.Now, result
                        )
                    );
                    return result;
                }
                catch(Exception ex)
                {
                    ProcessException(ex);
                    throw;
                }
            }
        }

        IPortalSettings IStarter.Settings
        {
            get
            {
                SetLastError(null);
                try
                {
                    Trace.WriteLineIf(
                        ssIntf.Enabled, String.Format(
                            "[{0}]|{1:o}|+get_Settings",
                            ssIntf.DisplayName, System.DateTime.Now
                        )
                    );
                    var result = Settings;
                    Trace.WriteLineIf(
                        ssIntf.Enabled, String.Format(
                            "[{0}]|{1:o}|-get_Settings|{2}",
                            ssIntf.DisplayName, System.DateTime.Now, result
                        )
                    );
                    return result;
                }
                catch(Exception ex)
                {
                    ProcessException(ex);
                    throw;
                }
            }
            set
            {
                SetLastError(null);
                try
                {
                    Trace.WriteLineIf(
                        ssIntf.Enabled, String.Format(
                            "[{0}]|{1:o}|+set_Settings|{2}",
                            ssIntf.DisplayName, System.DateTime.Now, value
                        )
                    );
                    // An IPortalSettings that is not a PortalSettings fails the cast with
                    // InvalidCastException, which is recorded and rethrown like any other failure.
                    Settings = (PortalSettings) value;
                    Trace.WriteLineIf(
                        ssIntf.Enabled, String.Format(
                            "[{0}]|{1:o}|-set_Settings",
                            ssIntf.DisplayName, System.DateTime.Now
                        )
                    );
                }
                catch(Exception ex)
                {
                    ProcessException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Window handles arrive from COM as Int32 and are widened to IntPtr for the public
        /// methods.
        /// </summary>
        DialogResult IStarter.ShowConfiguration(PortalType unused, string hicCode, Int32 dlgOwnerHandle)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowConfiguration|{2}|{3}|{4}",
                        ssIntf.DisplayName, DateTime.Now,
                        unused, hicCode, dlgOwnerHandle
                    )
                );
                var result = ShowConfiguration(
                    unused, hicCode, new IntPtr(dlgOwnerHandle)
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowConfiguration|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        void IStarter.ShowBookOfSubmissions(Int32 dlgOwnerHandle, string initRecordUniqueID)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowBookOfSubmissions|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now,
                        dlgOwnerHandle, initRecordUniqueID
                    )
                );
                ShowBookOfSubmissions(
                    new IntPtr(dlgOwnerHandle), initRecordUniqueID
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowBookOfSubmissions",
                        ssIntf.DisplayName, DateTime.Now
                    )
                );
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// The transaction context is passed through untouched and also appears in the trace line
        /// through its ToString.
        /// </summary>
        IBookOfSubmissionsRecord IStarter.LoadBookOfSubmissionRecord(string recordUniqueID, Object dbTransactionContext)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+LoadBookOfSubmissionRecord|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now, recordUniqueID, dbTransactionContext
                    )
                );
                var result =
                    LoadBookOfSubmissionRecord(recordUniqueID, dbTransactionContext);
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-LoadBookOfSubmissionRecord|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Deletion failures, including an unknown id, are recorded for GetLastError before being
        /// rethrown.
        /// </summary>
        void IStarter.SetStateToDeleted(string recordUniqueID, Object dbTransactionContext)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+SetStateToDeleted|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now, recordUniqueID, dbTransactionContext
                    )
                );
                SetStateToDeleted(recordUniqueID, dbTransactionContext);
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-SetStateToDeleted",
                        ssIntf.DisplayName, DateTime.Now
                    )
                );
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        ISubmissionRequest IStarter.CreateEmptySubmissionRequest()
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+CreateEmptySubmissionRequest",
                        ssIntf.DisplayName, DateTime.Now
                    )
                );
                var result = CreateEmptySubmissionRequest();
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-CreateEmptySubmissionRequest|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        IBookOfSubmissionsRecord IStarter.SendSubmission(PortalType unused, ISubmissionRequest request, string idsOfPreviousSubmissions, Int32 dlgOwnerHandle)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+SendSubmission|{2}|{3}|{4}|{5}",
                        ssIntf.DisplayName, DateTime.Now,
                        unused, request, idsOfPreviousSubmissions, dlgOwnerHandle
                    )
                );
                // The previous ids come as one '|'-separated string, split with empty pieces
                // dropped; null stays null, so no record is superseded. The request must be a
                // SubmissionRequest, otherwise the cast throws InvalidCastException.
                var result = SendSubmission(
                    unused,
                    (SubmissionRequest) request,
                    idsOfPreviousSubmissions == null
                        ? null : idsOfPreviousSubmissions.Split(
                            new[] {'|'}, StringSplitOptions.RemoveEmptyEntries
                        ),
                    new IntPtr(dlgOwnerHandle)
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-SendSubmission|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        DialogResult IStarter.ShowAllConfiguration(Int32 dlgOwnerHandle, string initHicCode)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowAllConfiguration|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now, dlgOwnerHandle, initHicCode
                    )
                );
                var result = ShowAllConfiguration(
                    new IntPtr(dlgOwnerHandle), initHicCode
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowAllConfiguration|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Mailbox messages are shown through the main form opened on its mailbox tab rather than a
        /// separate dialog.
        /// </summary>
        void IStarter.ShowMailboxMessages(Int32 dlgOwnerHandle, string initRecordUniqueID)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowMailboxMessages|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now,
                        dlgOwnerHandle, initRecordUniqueID
                    )
                );
                ShowMainForm(
                    new IntPtr(dlgOwnerHandle),
                    InitTabEnum.MailboxMessagesTab, initRecordUniqueID
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowMailboxMessages",
                        ssIntf.DisplayName, DateTime.Now
                    )
                );
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Does not clear the stored exception, so it can be read repeatedly until the next
        /// IStarter call.
        /// </summary>
        Exception IStarter.GetLastError()
        {
            return _lastException;
        }

        DialogResult IStarter.ShowZPConfiguration(string hicCode, Int32 dlgOwnerHandle)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowZPConfiguration|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now, hicCode, dlgOwnerHandle
                    )
                );
                var result = ShowZPConfiguration(
                    hicCode, new IntPtr(dlgOwnerHandle)
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowZPConfiguration|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// initTab is passed unchecked; ShowMainForm replaces undefined values with the book tab.
        /// </summary>
        void IStarter.ShowMainForm(Int32 dlgOwnerHandle, InitTabEnum initTab, string initRecordUniqueID)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowMainForm|{2}|{3}|{4}",
                        ssIntf.DisplayName, DateTime.Now,
                        dlgOwnerHandle, initTab, initRecordUniqueID
                    )
                );
                ShowMainForm(
                    new IntPtr(dlgOwnerHandle), initTab, initRecordUniqueID
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowMainForm",
                        ssIntf.DisplayName, DateTime.Now
                    )
                );
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// A false result is not an error: when the user declines to continue, the public method
        /// has already handled the failure, so nothing is recorded here.
        /// </summary>
        bool IStarter.LoadSettingsFromFileChecked(string filePath, Int32 dlgOwnerHandle)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+LoadSettingsFromFileChecked|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now, filePath, dlgOwnerHandle
                    )
                );
                var result = LoadSettingsFromFileChecked(
                    filePath, new IntPtr(dlgOwnerHandle)
                );
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-LoadSettingsFromFileChecked|{2}",
                        ssIntf.DisplayName, DateTime.Now, result
                    )
                );
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        string IStarter.GetMessagesForSubmissionAsXml(string submissionIDs)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1:o}|+GetMessagesForSubmissionAsXml|{2}", ssIntf.DisplayName, System.DateTime.Now, submissionIDs));
                var result = GetMessagesForSubmissionAsXml(submissionIDs);
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1:o}|-GetMessagesForSubmissionAsXml|{2}", ssIntf.DisplayName, System.DateTime.Now, result));
                return result;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Even showing an error clears and can set the last error: a null exception throws
        /// ArgumentNullException, which is recorded and rethrown.
        /// </summary>
        void IStarter.ShowError(System.Exception exception, Int32 dlgOwnerHandle)
        {
            SetLastError(null);
            try
            {
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|+ShowError|{2}|{3}",
                        ssIntf.DisplayName, DateTime.Now,
                        exception, dlgOwnerHandle
                    )
                );
                ShowError(exception, new IntPtr(dlgOwnerHandle));
                Trace.WriteLineIf(
                    ssIntf.Enabled, String.Format(
                        "[{0}]|{1:o}|-ShowError",
                        ssIntf.DisplayName, DateTime.Now
                    )
                );
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Switch named after the lower-cased class name with a default value of "1", so interface
        /// tracing is on unless configuration turns it off; every IStarter wrapper passes its
        /// Enabled value to Trace.WriteLineIf.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(Starter).Name.ToLowerInvariant()
            , "Protokoluje rozhrani " + typeof(Starter).ToString()
            , "1");
        #endregion
    }

    #endregion
}
