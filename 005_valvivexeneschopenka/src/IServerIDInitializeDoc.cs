namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Server a port VALVIVEX serveru z initializeDoc
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IServerIDInitializeDoc
    {
        string ServerName { get; }
        string ServerPort { get; }
    }
}
