namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Parametry odesílané zprávy
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ISendingParams : IParams
    {
    }
}
