namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Továrna na úložiště certifikátů serveru
    /// </summary>
    public interface ICertificateRepositoryFactory
    {
        ICertificateRepository Create(int dlgOwner, ICertificateRepositoryFactoryCore core);
    }
}
