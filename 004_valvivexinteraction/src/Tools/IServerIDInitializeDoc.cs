namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Adresa VALVIVEX serveru z initializeDoc
    /// </summary>
    public interface IServerIDInitializeDoc
    {
        string ServerName { get; }

        string ServerPort { get; }
    }
}
