/*
 * Outcomes of sending a submission: full or partial success, server error, two kinds of
 * cancellation, saving to disk, or delay.
 */
namespace ECommunication
{
    /// <summary>
    /// Jak skoncilo odeslani podani.
    /// </summary>
    internal enum PortalResultEnum
    {
        SuccessfulySent,
        PartiallySuccessfulySent,
        ServerReturnedError,
        WizardCancelledByUser,
        CrossroadCancelledByUser,
        SavedToDisk,
        Delayed,
    }
}
