namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Údaje modulu, podle kterých továrna najde úložiště certifikátů na serveru
    /// </summary>
    public interface ICertificateRepositoryFactoryCore
    {
        string ServerName { get; }

        string ServerPort { get; }
    }
}
