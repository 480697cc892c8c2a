/*
 * Internal contract for sending a submission to a portal under PortalSettings, with an event for
 * changes to the request header.
 */
using System;
using ECommunication.Protocol;

namespace ECommunication
{
    internal interface ICrossroad
    {
        PortalSettings Settings { get; set; }

        PortalResult SendSubmission(SubmissionRequest request, SubmissionProtocol protocol, IntPtr dlgOwnerHandle);

        event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;
    }
}
