namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Továrna místního úložiště certifikátů daného druhu (např. "SuklCertificate")
    /// </summary>
    public interface ICertificateRepositoryFactory2 : ICertificateRepositoryFactory
    {
        ICertificateRepository CreateLocalCertificateRepository(int dlgOwner, string kind);
    }
}
