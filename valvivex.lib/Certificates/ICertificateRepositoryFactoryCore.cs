namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Jádro modulu, pro které továrna vytváří úložiště certifikátů na serveru (adresa serveru)
    /// </summary>
    public interface ICertificateRepositoryFactoryCore
    {
        string ServerName { get; }
        string ServerPort { get; }
    }
}
