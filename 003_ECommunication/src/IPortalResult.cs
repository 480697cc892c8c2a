namespace ECommunication
{
    /// <summary>
    /// Vysledek odeslani podani: jak skoncilo a odpoved portalu.
    /// </summary>
    internal interface IPortalResult
    {
        PortalResultEnum Result { get; }
        IServerResponse ServerResponse { get; }
    }
}
