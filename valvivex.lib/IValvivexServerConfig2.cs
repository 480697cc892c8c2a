namespace valvivex.lib
{
    /// <summary>
    /// Nastavení serveru i s portem PostgreSQL.
    /// </summary>
    public interface IValvivexServerConfig2 : IValvivexServerConfig
    {
        int ResolvePostgressPort();
    }
}
