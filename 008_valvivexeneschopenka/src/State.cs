namespace valvivex.eneschopenka
{
    /// <summary>
    /// Krok komunikace se serverem, kterého transakce dosáhla.
    /// </summary>
    public enum State
    {
        Init,
        CreatingCsszMessage,
        SendingData,
        ResolvingHost,
        WaitingForResponse,
        ReceivingResponse,
        Done
    }
}
