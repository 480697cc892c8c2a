namespace valvivex.lib.Certificates
{
    /// <summary>
    ///     Továrna na místní úložiště certifikátů daného druhu (např. "SuklPersonalQulifiedCertificate")
    /// </summary>
    public interface ICertificateRepositoryFactory2
    {
        ICertificateRepository CreateLocalCertificateRepository(int dlgOwner, string repositoryName);
    }
}
