namespace valvivex.lib
{
    /// <summary>
    /// Nastavení serveru: kořenová složka (deploy.xml, logs/).
    /// </summary>
    public interface IValvivexServerConfig
    {
        string ResolveValvivexServerRootDir();
    }
}
