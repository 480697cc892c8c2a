namespace ECommunication
{
    /// <summary>
    /// Result of sending a submission.
    /// </summary>
    enum SentResultEnum
    {
        /// <summary>
        /// Explicit values keep the numbering stable if members are reordered.
        /// </summary>
        Success = 0,
        PartialSuccess = 1,
        Failure = 2
    }
}
