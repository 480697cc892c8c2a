namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// Odpoved portalu SOLBEDEX: stav sezeni a identifikace podani.
    /// </summary>
    internal interface IPortalSolbedexResponse
    {
        bool Success { get; }
        string SubmissionId { get; }
        string ErrorCode { get; }
        string ErrorText { get; }
        string SessionId { get; }
        byte[] RawData { get; }
    }
}
