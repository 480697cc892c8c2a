using System;

namespace ECommunication
{
    /// <summary>
    /// Represents the method that will handle the changing of submission request header in sibling add-ins.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The submission request header changed event arguments.</param>
    [Serializable]
    public delegate void SubmissionRequestHeaderChangedEventHandler(object sender, SubmissionRequestHeaderChangedEventArgs e);
}
