namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Krok komunikace se serverem, ve kterém nastala chyba
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum State
    {
        Init,
        CreatingCsszMessage,
        SendingData,
        ReadResponse,
        WebException,
        WebFailure
    }
}
