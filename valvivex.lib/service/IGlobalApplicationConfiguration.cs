namespace valvivex.lib.service
{
    /// <summary>
    ///     Konfigurace aplikace platná pro celý proces (server, na který modul volá)
    /// </summary>
    public interface IGlobalApplicationConfiguration
    {
        string ServerName { get; }
        string ServerPort { get; }
    }
}
