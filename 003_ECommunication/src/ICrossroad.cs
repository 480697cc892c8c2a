using System;
using ECommunication.Protocol;

namespace ECommunication
{
    /// <summary>
    /// Rozcesti odeslani podani: odeslat, ulozit na disk, odlozit, zrusit.
    /// </summary>
    internal interface ICrossroad
    {
        PortalSettings Settings { get; set; }
        PortalResult SendSubmission(SubmissionRequest request, SubmissionProtocol protocol, IntPtr dlgOwnerHandle);
        event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;
    }
}
