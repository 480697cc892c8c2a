namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Továrna úložiště certifikátů na serveru
    /// </summary>
    public interface ICertificateRepositoryFactory
    {
        ICertificateRepository Create(int dlgOwner, ICertificateRepositoryFactoryCore core);
    }
}
